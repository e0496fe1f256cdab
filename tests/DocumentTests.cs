/*
 * Checks printed documents by capturing only the printout text appended during each call. Covered
 * are receipts with their item, payment and total lines, discounts and prepayments, deposits,
 * abort, lines after the end, invoices and non-fiscal printouts. Each test first calls
 * Printer.Open, which also aborts any document left open, so a new document can start. Expected
 * strings use \n as the line separator and must match the output exactly.
 */
using System;
using Lorrerio.NFPDrv;
using Xunit;

public class DocumentTests
{
    [Fact]
    public void PrintsAReceiptWithTheValuesItWasGiven()
    {
        Printer.Open();
        // Starts at 1 so that a call which never assigned it fails the zero check.
        int result = 1;
        string printed = Printer.Printed(() => result = Printer.Lib.testRCP());
        Assert.Equal(0, result);
        Assert.Contains("PARAGON FISKALNY", printed);
        // 1.234 kg at 2.00 is 2.468, printed rounded to 2.47 at rate A.
        Assert.Contains("Ziemniaki\n  1.234 kg x 2.00 = 2.47 A\n", printed);
        // Paying 3.00 in cash against a 2.47 total leaves 0.53 change.
        Assert.Contains("Gotowka 3.00\nReszta 0.53\n", printed);
        Assert.Contains("SUMA PLN 2.47", printed);
    }

    [Fact]
    public void DiscountsMarkupsAndPrepaymentsChangeTheTotal()
    {
        Printer.Open();
        // Each helper prints its own receipt, so each total reflects only that helper's items,
        // discounts, markups and prepayments.
        Assert.Contains("SUMA PLN 64.00", Printer.Printed(() => Printer.Lib.testRCPMultipleDiscountMarkupPTU()));
        Assert.Contains("SUMA PLN 190.00", Printer.Printed(() => Printer.Lib.testRCPDiscountSub()));
        Assert.Contains("SUMA PLN 32.00", Printer.Printed(() => Printer.Lib.testRCPDiscountAmountPTU()));
        Assert.Contains("SUMA PLN 1100.00", Printer.Printed(() => Printer.Lib.testRCPWithPrepayment()));
        Assert.Contains("SUMA PLN 900.00", Printer.Printed(() => Printer.Lib.testRCPWithSettlementPrepayment()));
        Assert.Contains("SUMA PLN 1000.00", Printer.Printed(() => Printer.Lib.testRCPWithStornoSettlementPrepayment()));
    }

    [Fact]
    public void PrintsPaymentsAndDeposits()
    {
        Printer.Open();
        string payments = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCPMultiplePayments()));
        Assert.Contains("Platnosc Card 2.00\nPlatnosc Cheque 1.00\nPlatnosc Bon 2.00\n", payments);
        string inEnd = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCPMultiplePaymentsAndBail()));
        Assert.Contains("Karta VISA 2.00\nCzek 123-456 1.00\nBon Bon 1.00\nKaucja pobrana 2.00\nKaucja zwrocona 4.00\n", inEnd);
        string bails = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testBailInReceipt()));
        // The four deposit lines appear in call order, each with number 3, a quantity and an
        // amount.
        Assert.Contains("Kaucja pobrana nr 3  3  3.00\nStorno kaucji pobranej nr 3  2  2.00\nKaucja zwrocona nr 3  3  3.00\nStorno kaucji zwroconej nr 3  1  1.00\n", bails);
        Assert.Contains("SUMA PLN 5.00", bails);
        // The stand-in keeps every printed receipt, so the calls run refused, with the port closed.
        Printer.Api.close();
        // NativeBytesKeptPerCall averages native heap growth over 1000 rounds, so under 16 bytes
        // per round means these calls keep almost nothing; Open afterwards reopens the port for
        // later tests.
        Assert.True(Printer.NativeBytesKeptPerCall(() =>
        {
            Printer.Api.startReceipt(new StartReceipt(), 0);
            Printer.Api.addItem(new Item(), 0);
            Printer.Api.addPayment(new Payment(), 0);
        }) < 16);
        Printer.Open();
    }

    [Fact]
    public void AbortClosesTheReceiptSoTheNextOneStarts()
    {
        Printer.Open();
        // The aborted receipt still prints its item and the cancel mark, and a plain receipt must
        // succeed right after.
        string printed = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCPAbort()));
        Assert.Contains("Paluszki", printed);
        Assert.Contains("ANULOWANY", printed);
        Assert.Equal(0, Printer.Lib.testRCP());
    }

    [Fact]
    public void LinesAfterTheEndStayOnTheReceiptUntilEndPrint()
    {
        Printer.Open();
        string printed = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCPWithNonFiscalPrintAfterEnd()));
        // The pattern is anchored at the end, so Linia12 must be the last output, printed after
        // the total.
        Assert.Matches("SUMA PLN 5.00(.|\n)*Linia1\n(.|\n)*Linia12\n$", printed);
    }

    [Fact]
    public void ReceiptCompleteRunsItsPartsInReceiptOrder()
    {
        Printer.Open();
        string printed = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testRCPComplete()));
        // The regex fixes the order: item, discount, second item, rate markup, deposit, total,
        // then four trailing lines that end the output.
        Assert.Matches("soczek(.|\n)*Rabat obnizka -0.40\nZiemniaki1234(.|\n)*Narzut PTU A  1.00\n(.|\n)*Kaucja pobrana nr 2(.|\n)*SUMA PLN(.|\n)*Linia1\nLinia2\nLinia3\nLinia4\n$", printed);
    }

    [Fact]
    public void PrintsAnInvoice()
    {
        Printer.Open();
        int result = 1;
        string printed = Printer.Printed(() => result = Printer.Lib.testINV());
        Assert.Equal(0, result);
        Assert.Contains("FAKTURA VAT nr 123", printed);
        Assert.Contains("NIP nabywcy: 1234567890\nNabywca: Artur\ndane nabywcy\n", printed);
        Assert.Contains("Telefon\n  1 x 500.00 = 500.00 A\n", printed);
        Assert.Contains("Do zaplaty 500.00\nzaplacono 500.00\n", printed);
        Assert.Contains("RAZEM PLN 500.00", printed);
    }

    [Fact]
    public void InvoiceEndsTakeTheirOwnRecords()
    {
        Printer.Open();
        string options = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testINVPositionNumber()));
        Assert.Contains("Data sprzedazy: 2019-09-16", options);
        Assert.Contains("Opcje: 0x00 0x02 0x00", options);
        Assert.Contains("Zaplacono 500.00", options);
        string payments = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testINVEnablePaymentMethods()));
        Assert.Contains("Gotowka 350.00\nKarta VISA 50.00\nCzek 123-456 50.00\nBon Bon 50.00\n", payments);
        string complete = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testINVComplete()));
        Assert.Contains("Forma platnosci: kot", complete);
        Assert.Contains("Kod: 54321", complete);
        // The complete invoice prints no options line, even though the invoice before it printed
        // one.
        Assert.DoesNotContain("Opcje:", complete);
    }

    [Fact]
    public void PrintsNonFiscalPrintouts()
    {
        Printer.Open();
        string printed = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testNonFiscalPrintout()));
        Assert.Contains("WYDRUK NIEFISKALNY nr 200", printed);
        Assert.Contains("Wydruk testowy\nWydruk testowy\n", printed);
        // The return value is not checked; only the transaction and e-document lines are matched.
        string withId = Printer.Printed(() => Printer.Lib.nonFiscalPrintoutWithIdTransaction());
        Assert.Contains("Transakcja: 1234567890", withId);
        Assert.Contains("e-dokument: protokol 0 tryb 2", withId);
    }
}
