/*
 * Exercises the driver's plumbing: init, logging to a fresh temporary directory, opening serial
 * and TCP ports in plain and extended form, close, and the last-error record after a refused
 * command. The log file in that directory is read back to confirm which driver calls were
 * recorded. Printer.Open ends each test so that later tests find a port open.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Lorrerio.NFPDrv;
using Xunit;

public class DriverTests
{
    [Fact]
    public void OpensPortsAndWritesTheLog()
    {
        // A unique directory per run keeps older logs from matching the assertions.
        string dir = Path.Combine(Path.GetTempPath(), "nfpdrv-log-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Printer.Lib.init();
        Assert.Equal(0, Printer.Api.init());
        Assert.Equal(0, Printer.Api.enableLog(dir));
        SerialPortParameters serial = new SerialPortParameters();
        serial.com_name = "COM1";
        serial.BaudRate = 9600;
        Assert.Equal(0, Printer.Api.openSerialPort(serial));
        Assert.Equal(0, Printer.Api.openSerialPortEx(serial));
        TCPIPPortParameters tcp = new TCPIPPortParameters();
        tcp.host = "localhost";
        tcp.port = 6001;
        Assert.Equal(0, Printer.Api.openTCPIPEx(tcp));
        Assert.Equal(0, Printer.Api.openTCPIP(tcp));
        Assert.Equal(0, Printer.Api.logMsg("Komunikat testowy"));
        Assert.Equal(0, Printer.Api.openDrawer(0));
        Assert.Equal(0, Printer.Api.close());
        // A second close, with nothing left open, returns 1.
        Assert.Equal(1, Printer.Api.close());
        Assert.Equal(0, Printer.Api.disableLog());
        // One call runs first so that any one-time allocation falls outside the measured calls;
        // messages sent after disableLog must not reach the file.
        Printer.Api.logMsg("po wylaczeniu");
        Assert.True(Printer.NativeBytesKeptPerCall(() => Printer.Api.logMsg("po wylaczeniu")) < 16);

        string log = File.ReadAllText(Path.Combine(dir, Printer.LogFile));
        Assert.Contains("ndrv_open_serial port=COM1 baudrate=9600", log);
        Assert.Contains("ndrv_open_tcpip_ex host=localhost port=6001 result=0", log);
        Assert.Contains("msg: Komunikat testowy", log);
        Assert.Contains("ndrv_ioctrl id=400 len=0 flags=0 result=0", log);
        Assert.Contains("ndrv_close host=localhost port=6001 result=0", log);
        Assert.DoesNotContain("po wylaczeniu", log);
        Printer.Open();
    }

    [Fact]
    public void ACommandBeforeAPortIsOpenFailsAndTheLastErrorSaysWhy()
    {
        Printer.Open();
        Printer.Api.close();
        ReadSTATUS status = new ReadSTATUS();
        Assert.Equal(-1, Printer.Api.checkStatusP(ref status));
        ReadERROR error = new ReadERROR();
        Assert.Equal(0, Printer.Api.getLastError(ref error));
        // The raw last-error record is copied out of an unmanaged buffer sized to LastError, and
        // the buffer is freed at once. It is then compared with what getLastError returned.
        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LastError)));
        Api.ndrv_get_last_error(ptr);
        LastError last = (LastError)Marshal.PtrToStructure(ptr, typeof(LastError));
        Marshal.FreeHGlobal(ptr);
        Assert.Equal(last.errorCodeFromDriver, error.lastError);
        Assert.Equal("Port not open", last.errorDescriptionDriver);
        Assert.Equal(0, last.dle.isOnline);
        Printer.Open();
    }
}
