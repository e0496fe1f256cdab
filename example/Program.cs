/*
 * Runs the printer library end to end: it initialises the driver, opens a TCP port on localhost
 * 6001 and turns logging on. It then sets rates and prints a receipt and an invoice through the
 * TestLib helpers, reads the status, and disables logging before closing the port.
 */
using System;
using System.IO;
using Lorrerio.NFPDrv;
using NFPDrv;

/// <summary>
/// Prints one receipt and one invoice through TestLib, then reads the printer's status.
/// </summary>
class Program
{
    static int Main()
    {
        ApiWrapper api = new ApiWrapper();
        TestLib testLib = new TestLib();
        api.init();

        TCPIPPortParameters port = new TCPIPPortParameters();
        port.host = "localhost";
        port.port = 6001;
        if (api.openTCPIP(port) != 0)
        {
            Console.WriteLine("Cannot open the port.");
            return 1;
        }
        api.enableLog(Environment.CurrentDirectory);

        Console.WriteLine("VAT rates: " + testLib.setPTU());
        Console.WriteLine("Receipt (testRCP): " + testLib.testRCP());
        Console.WriteLine("Invoice (testINV): " + testLib.testINV());

        ReadSTATUS status = new ReadSTATUS();
        api.checkStatus(ref status, 0);
        // totalizerA is in hundredths, so 247 prints as "2" and "47", giving 2.47. The remainder
        // is padded to two digits, so 5 prints as 0.05.
        Console.WriteLine("Receipts today: " + status.receiptAmount + "; last receipt at rate A (" + status.ptuA + "%): " + (status.totalizerA / 100).ToString() + "." + (status.totalizerA % 100).ToString("00"));

        api.disableLog();
        api.close();
        Console.WriteLine("Printout: " + Path.Combine(Environment.CurrentDirectory, "NFPDrv-printout.txt"));
        Console.WriteLine("Driver log: " + Path.Combine(Environment.CurrentDirectory, "NFPDrv.log"));
        return 0;
    }
}
