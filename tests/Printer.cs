using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Lorrerio.NFPDrv;
using NFPDrv;

/// <summary>
/// The printer the tests share, as a caller joins the library: init, open a port, call. Reads
/// what the stand-in printed or logged during a call.
/// </summary>
static class Printer
{
    public static readonly ApiWrapper Api = new ApiWrapper();
    public static readonly TestLib Lib = new TestLib();
    public const string PrintoutFile = "NFPDrv-printout.txt";
    public const string LogFile = "NFPDrv.log";

    /// <summary>Starts the driver, opens a port, turns the log on and ends any open document.</summary>
    public static void Open()
    {
        Lib.init();
        TCPIPPortParameters port = new TCPIPPortParameters();
        port.host = "localhost";
        port.port = 6001;
        Api.openTCPIP(port);
        Api.enableLog(Environment.CurrentDirectory);
        Lib.abortTransaction();
    }

    public static string Printed(Action call)
    {
        return Added(PrintoutFile, call);
    }

    public static string Logged(Action call)
    {
        return Added(LogFile, call);
    }

    static string Added(string file, Action call)
    {
        long before = File.Exists(file) ? new FileInfo(file).Length : 0;
        call();
        byte[] all = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        return Encoding.UTF8.GetString(all, (int)before, all.Length - (int)before);
    }

    [StructLayout(LayoutKind.Sequential)]
    struct MallInfo2 { public UIntPtr arena, ordblks, smblks, hblks, hblkhd, usmblks, fsmblks, uordblks, fordblks, keepcost; }

    [DllImport("libc")]
    static extern MallInfo2 mallinfo2();

    /// <summary>Native heap bytes a call leaves allocated, averaged over 1000 calls after a first one.</summary>
    public static long NativeBytesKeptPerCall(Action call)
    {
        call();
        MallInfo2 before = mallinfo2();
        for (int i = 0; i < 1000; i++)
            call();
        MallInfo2 after = mallinfo2();
        return ((long)after.uordblks + (long)after.hblkhd - (long)before.uordblks - (long)before.hblkhd) / 1000;
    }

    public static ReadSTATUS Status(int totalizersMode)
    {
        ReadSTATUS status = new ReadSTATUS();
        Api.checkStatus(ref status, totalizersMode);
        return status;
    }
}
