/*
 * Drives the printer driver through the static, shared Printer helper. Each test calls
 * Printer.Open first, runs receipts or invoices through Printer.Lib, then reads state back through
 * Printer.Api check calls. MessageBoxes.Closing collects operator dialogs and Printer.Printed
 * collects printed text, and the assembly attribute stops the tests from running in parallel.
 */
using System.Collections.Generic;
using Lorrerio.NFPDrv;
using Xunit;

public class StatusTests
{
    [Fact]
    public void ReadsStatusAfterAReceipt()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.setPTU());
        // The count is read before the test receipt so the later check can expect exactly one
        // more.
        int before = Printer.Status(0).receiptAmount;
        Assert.Equal(0, Printer.Lib.testRCP());
        Printer.Lib.status();
        Printer.Lib.lastRCPCashInfo();
        ReadSTATUS status = new ReadSTATUS();
        Assert.Equal(0, Printer.Api.checkStatusP(ref status));
        Assert.Equal(before + 1, status.receiptAmount);
        Assert.Equal(23, status.ptuA);
        Assert.Equal(8, status.ptuB);
        Assert.Equal(0, status.transaction);
        DLEStatus dle = new DLEStatus();
        Assert.Equal(0, Printer.Api.checkDLE(ref dle));
        Assert.Equal(1, dle.isOnline);
        Assert.Equal(1, dle.isComm);
        // Runs the three status reads and requires fewer than 16 native bytes kept per call.
        Assert.True(Printer.NativeBytesKeptPerCall(() =>
        {
            Printer.Api.checkStatus(ref status, 0);
            Printer.Api.checkStatusP(ref status);
            Printer.Api.checkDLE(ref dle);
        }) < 16);
        DLE2Status dle2 = new DLE2Status();
        Assert.Equal(0, Printer.Api.checkDLE2(ref dle2));
        Assert.Equal(0, dle2.lastCommandError);
        Assert.Equal(0, Printer.Lib.testErrorsControl());
        ErrorsControl control = new ErrorsControl();
        control.mode = 2;
        control.errorID = "E7";
        Assert.Equal(0, Printer.Api.setErrorsControl(ref control, 0));
        Assert.Equal("E7", control.errorID);
    }

    [Fact]
    public void ATotalThatDiffersFromTheItemsIsShownToTheOperatorAndTheReceiptAborted()
    {
        Printer.Open();
        int result = 0;
        // Closing returns the text of each message box raised during the call, and the mismatched
        // total makes the routine return -1.
        List<string> shown = MessageBoxes.Closing(() => result = Printer.Lib.testRCPWithError1());
        Assert.Equal(-1, result);
        Assert.Equal(new[] { "Total 2.46 differs from the items' sum 2.47" }, shown);
        // A normal receipt must still print afterwards, so the failed one did not block the
        // printer.
        string printed = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCP()));
        Assert.Contains("SUMA PLN 2.47", printed);
        shown = MessageBoxes.Closing(() => result = Printer.Lib.testRCPWithError2());
        Assert.Equal(-1, result);
        Assert.Single(shown);
    }

    [Fact]
    public void AReceiptStartedWhileOneIsOpenTakesTheErrorPath()
    {
        Printer.Open();
        // Leaves a receipt open so the next testRCP reaches the already-open error, and the second
        // testRCP then succeeds.
        Assert.Equal(0, Printer.Api.startReceipt(new StartReceipt(), 0));
        int result = 0;
        List<string> shown = MessageBoxes.Closing(() => result = Printer.Lib.testRCP());
        Assert.Equal(-1, result);
        Assert.Equal(new[] { "A document is already open" }, shown);
        Assert.Equal(0, Printer.Lib.testRCP());
    }

    [Fact]
    public void EnqReportsTheLastCommand()
    {
        Printer.Open();
        ENQStatus enq = new ENQStatus();
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Api.checkENQ(ref enq));
        Assert.Equal(1, enq.lastCommandOK);
        Assert.Equal(1, enq.lastTransactionOK);
        // An empty Item is rejected with -1, and ENQ then reports the last command as failed.
        Assert.Equal(-1, Printer.Api.addItem(new Item(), 0));
        Assert.Equal(0, Printer.Api.checkENQ(ref enq));
        Assert.Equal(0, enq.lastCommandOK);
    }

    [Fact]
    public void TotalizersModeChoosesTheInvoiceOrTheReceipt()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Lib.testINV());
        Printer.Lib.lastINVCashInfo();
        // Status(1) gives the invoice totals and Status(0) the receipt's, so each has its own
        // totalizerA.
        Assert.Equal(50000, Printer.Status(1).totalizerA);
        Assert.Equal(247, Printer.Status(0).totalizerA);
    }
}
