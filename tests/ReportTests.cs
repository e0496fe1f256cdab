/*
 * Checks daily, change and cash reports and device controls by matching printed or logged text.
 * Cash totals read through Printer.Status, which are in hundredths, are compared before and after
 * cash movements.
 */
using System;
using Lorrerio.NFPDrv;
using Xunit;

public class ReportTests
{
    [Fact]
    public void DailyReportPrintsTheDayAndStartsANewOne()
    {
        Printer.Open();
        // A first daily report clears counts left by earlier tests, so the next report covers only
        // the two receipts below.
        Printer.Lib.testDailyReport();
        Assert.Equal(0, Printer.Lib.setPTU());
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Lib.testRCP());
        string first = Printer.Printed(() => Assert.Equal(0, Printer.Lib.testDailyReport()));
        Assert.Contains("RAPORT DOBOWY FISKALNY", first);
        Assert.Contains("Raport nr", first);
        Assert.Contains("za " + DateTime.Now.ToString("yyyy-MM-dd"), first);
        // Two receipts of 2.47 at rate A give 4.94.
        Assert.Contains("  PTU A 23%  4.94\n", first);
        Assert.Contains("Liczba paragonow 2\n", first);
        // The daily report resets the receipt count to 0, so a second report at once prints 0
        // receipts.
        Assert.Equal(0, Printer.Status(0).receiptAmount);
        Assert.Contains("Liczba paragonow 0\n", Printer.Printed(() => Printer.Lib.testDailyReport()));
    }

    [Fact]
    public void ChangeReportsAndCashStatePrintTheirValues()
    {
        Printer.Open();
        string without = Printer.Printed(() => Assert.Equal(0, Printer.Lib.changeReportWithoutPayment()));
        Assert.Contains("RAPORT ZMIANOWY BEZ PLATNOSCI\n", without);
        Assert.Contains("Zmiana ZMIANA\nKasa 1234  Kasjer ALA\n", without);
        string with = Printer.Printed(() => Assert.Equal(0, Printer.Lib.changeReportWithPayment()));
        Assert.Contains("Karta EUROCARD 2000.00\n", with);
        Assert.Contains("Bon Świąteczny 150.00\n", with);
        Assert.Contains("Paragony 123\nAnulowane 23\nStorna 32\n", with);
        string with2 = Printer.Printed(() => Assert.Equal(0, Printer.Lib.changeReportWithPayment2()));
        Assert.Contains("Kompensata Kompensata 4000.00\nKredyt Kredyt 5000.00\n", with2);
        Assert.Contains("  Kaucja 1234567890 0.60\n", with2);
        long cash = Printer.Status(0).cash;
        // cash is in hundredths, so 123456 prints as 1234.56.
        Assert.Contains("STAN KASY PLN " + (cash / 100) + "." + (cash % 100).ToString("00"), Printer.Printed(() => Assert.Equal(0, Printer.Lib.testChashState())));
    }

    [Fact]
    public void CashierAndCashMovements()
    {
        Printer.Open();
        Assert.Contains("ZALOGOWANIE KASJERA ALA  Kasa 033", Printer.Printed(() => Assert.Equal(0, Printer.Lib.testCashierLogin())));
        Assert.Contains("WYLOGOWANIE KASJERA ALA  Kasa 033", Printer.Printed(() => Assert.Equal(0, Printer.Lib.testCashierLogoff())));
        int cash = Printer.Status(0).cash;
        Assert.Contains("WPLATA DO KASY PLN 1000.00", Printer.Printed(() => Assert.Equal(0, Printer.Lib.testCashIn())));
        // Paying in 1000.00 raises cash by 100000 hundredths, and paying it out returns cash to
        // its starting value.
        Assert.Equal(cash + 100000, Printer.Status(0).cash);
        Assert.Contains("WYPLATA Z KASY PLN 1000.00", Printer.Printed(() => Assert.Equal(0, Printer.Lib.testCashOut())));
        Assert.Equal(cash, Printer.Status(0).cash);
    }

    [Fact]
    public void ControlsTheDeviceDrawerDisplayAndPaper()
    {
        Printer.Open();
        Assert.Contains("SZUFLADA OTWARTA", Printer.Printed(() => Assert.Equal(0, Printer.Api.openDrawer(0))));
        Assert.Contains("WYSUW PAPIERU 12 linii", Printer.Printed(() => Printer.Lib.testPaperEjection()));
        DisplayCONTROL display = new DisplayCONTROL();
        display.text = "Witamy";
        // Logged gathers the log text of both calls, and each call is expected to leave its own
        // line.
        string logged = Printer.Logged(() =>
        {
            Assert.Equal(0, Printer.Api.displayControl(display, 0));
            Printer.Lib.testDisplayMenu();
        });
        Assert.Contains("display 0: Witamy", logged);
        Assert.Contains("display: menu", logged);
    }
}
