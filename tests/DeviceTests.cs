/*
 * Checks that the driver's read calls report what earlier calls did: drawer state, goods counts,
 * daily report counts, currency, configuration, e-receipt settings and server addresses. Each test
 * starts with Printer.Open, then alternates TestLib helpers that drive the device with ApiWrapper
 * reads through ref structs. A zero return is asserted before any read value is checked. State
 * carries between calls, so several checks compare a value read before an action with one read
 * after it.
 */
using System;
using Lorrerio.NFPDrv;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// Builds the InfoType that the read calls take; its number selects which block of device
    /// information is read, and each read below passes its own fixed kind.
    /// </summary>
    static InfoType Kind(int kind)
    {
        InfoType info = new InfoType();
        info.infoType = kind;
        return info;
    }

    [Fact]
    public void ReadsDeviceInformationFromWhatWasDone()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Api.openDrawer(0));
        Assert.Equal(0, Printer.Lib.testRCPMultipleDiscountMarkupPTU());
        DrawerState drawer = new DrawerState();
        // After openDrawer above, the drawer read is expected to report state 1.
        Assert.Equal(0, Printer.Api.readDrawerState(Kind(4), ref drawer));
        Assert.Equal(1, drawer.drawerState);
        StateOfGoodsBase goods = new StateOfGoodsBase();
        Assert.Equal(0, Printer.Api.readStateOfGoodsBase(Kind(6), ref goods));
        // The goods count is captured after the multi-discount receipt, which must leave at least
        // four entries.
        int sold = goods.goodsQuantity;
        Assert.True(sold >= 4);
        Assert.Equal(0, Printer.Lib.testRCPComplete());
        Assert.Equal(0, Printer.Api.readStateOfGoodsBase(Kind(6), ref goods));
        // After the complete receipt the count must lie between 2 and sold + 2; for example, sold
        // 4 allows anything from 2 to 6.
        Assert.True(goods.goodsQuantity >= 2 && goods.goodsQuantity <= sold + 2);

        DetailedForFMInfo fm = new DetailedForFMInfo();
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref fm));
        // Reading the report count before and after one daily report checks that it rises by
        // exactly one, whatever earlier tests left.
        int reports = fm.numberOfDailyReports;
        Assert.Equal(0, Printer.Lib.testDailyReport());
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref fm));
        Assert.Equal(reports + 1, fm.numberOfDailyReports);
        Assert.Equal("PLN", fm.currentCurrencyName);
        DeviceFMInfoVersion2 fm2 = new DeviceFMInfoVersion2();
        Assert.Equal(0, Printer.Api.readDeviceFMInfoVersion2(Kind(10), ref fm2));
        // The last daily report date must be today in yyyy-MM-dd form, which holds because
        // testDailyReport ran just above.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), fm2.lastDailyReportDate);
        CacheInfo cache = new CacheInfo();
        Assert.Equal(0, Printer.Api.readCacheInfo(Kind(5), ref cache));
        Assert.True(cache.occupiedPrintoutLinesSize > 0);
        DeviceGeneralInfo general = new DeviceGeneralInfo();
        Assert.Equal(0, Printer.Api.readDeviceGeneralInfo(Kind(0), ref general));
        Assert.Equal("NFPDrv stand-in", general.deviceName);

        // Only the return code of each TestLib read helper is checked here; their output is not
        // inspected.
        Assert.Equal(0, Printer.Lib.ReadGeneralDeviceInfo());
        Assert.Equal(0, Printer.Lib.ReadDetailedForFMInfo());
        Assert.Equal(0, Printer.Lib.ReadDetailedAboutPower());
        Assert.Equal(0, Printer.Lib.ReadPrintoutStatusInfo());
        Assert.Equal(0, Printer.Lib.ReadDrawerState());
        Assert.Equal(0, Printer.Lib.ReadCacheInfo());
        Assert.Equal(0, Printer.Lib.ReadStateOfGoodsBase());
        Assert.Equal(0, Printer.Lib.ReadDeviceFMInfoVersion3());
        Assert.Equal(0, Printer.Lib.ReadDeviceFMInfoVersion2());
        Assert.Equal(0, Printer.Lib.ReadDeviceInfoVersion4());
        Assert.Equal(0, Printer.Lib.ReadPowerSupplyInfo());
        Assert.Equal(0, Printer.Lib.ReadFiscalizationInfo());
    }

    [Fact]
    public void AppliesTheConfiguration()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.programBMP());

        // The return of testSendUsbConfig is not checked; the read that follows confirms what it
        // stored.
        Printer.Lib.testSendUsbConfig();
        USBConfig usb = new USBConfig();
        Assert.Equal(0, Printer.Api.readUSBConfig(ref usb));
        Assert.Equal("13A", usb.usbModemPid);
        Assert.Equal("16A", usb.usbExtVid);

        Assert.Equal(0, Printer.Lib.setPTU());
        Assert.Equal(0, Printer.Lib.testRCP());
        SalePossibility sale = new SalePossibility();
        sale.itemName = "Ziemniaki";
        sale.PTU = "B";
        // With rates set and a receipt sold, the same item name gives result 0 under rate B and 1
        // under rate A.
        Assert.Equal(0, Printer.Api.readSalePossibility(ref sale));
        Assert.Equal(0, sale.result);
        sale.PTU = "A";
        Assert.Equal(0, Printer.Api.readSalePossibility(ref sale));
        Assert.Equal(1, sale.result);
        Printer.Lib.testReadSalePossibility();

        Assert.Equal(0, Printer.Lib.sendBuyerID());
        // The buyer ID sent just before must appear on the next receipt printed.
        Assert.Contains("NIP nabywcy: 123-123-12-12", Printer.Printed(() => Printer.Lib.testRCP()));
        ConfigParam param = new ConfigParam();
        param.key = 7;
        param.value = "wartosc";
        // Logged captures only log text appended during the call, so the match can come only from
        // sendConfigParam.
        Assert.Contains("config parameter 7 = wartosc", Printer.Logged(() => Assert.Equal(0, Printer.Api.sendConfigParam(param))));
        Assert.Contains("Ziemniaki  A", Printer.Printed(() => Printer.Lib.testPrintDatabaseControl()));
        // testSendPacket is expected to return 1 rather than 0.
        Assert.Equal(1, Printer.Lib.testSendPacket());
        Assert.Contains("recount printout off", Printer.Logged(() => Printer.Lib.testRecountCurrencyMode()));
        ServiceLock serviceLock = new ServiceLock();
        Assert.Equal(0, Printer.Api.readServiceLock(ref serviceLock));
        Printer.Lib.testReadServiceLockDate();

        CurrencyChange currency = new CurrencyChange();
        currency.year = "26";
        currency.month = "12";
        currency.day = "14";
        currency.currencyName = "EUR";
        currency.exchangeRate = "4.50";
        // The date fields are two-digit strings; the change prints a line with the currency name
        // and the rate.
        Assert.Contains("Zmiana waluty na EUR kurs 4.50", Printer.Printed(() => Assert.Equal(0, Printer.Api.currencyChange(currency))));
        DetailedForFMInfo fm = new DetailedForFMInfo();
        InfoType info = Kind(1);
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(info, ref fm));
        Assert.Equal("EUR", fm.currentCurrencyName);
        // Switching back to PLN keeps the other test, which expects PLN as the current currency,
        // independent of this one.
        currency.currencyName = "PLN";
        Assert.Equal(0, Printer.Api.currencyChange(currency));
    }

    [Fact]
    public void KeepsEReceiptSettingsAndServers()
    {
        Printer.Open();
        // testERceiptCfgEx stores the extended transmission parameters, which are read back below
        // with typeK set to that enum value.
        Printer.Lib.testERceiptCfgEx();
        EReceiptCfg cfg = new EReceiptCfg();
        cfg.typeK = (int)EReceiptCfg.TypeKEnum.typeKTransmissionParametersEx;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref cfg));
        Assert.Equal(10, cfg.timeout);
        Assert.Equal(100, cfg.messageTimeout);
        Assert.Equal(2, cfg.format);
        // Reusing cfg with other typeK values reads other settings. typeK 1 reads format 1 here,
        // and after testERceiptCfg, typeK 0 reads format 2.
        cfg.typeK = 1;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref cfg));
        Assert.Equal(1, cfg.format);
        Printer.Lib.testERceiptCfg();
        cfg.typeK = 0;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref cfg));
        Assert.Equal(2, cfg.format);
        EReceiptCfg own = new EReceiptCfg();
        // With typeK 5 the address field round-trips through send and read.
        own.typeK = 5;
        own.addres = "https://ereceipt.example/own";
        Assert.Equal(0, Printer.Api.sendEReceiptCfg(own));
        EReceiptCfg ownRead = new EReceiptCfg();
        ownRead.typeK = 5;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref ownRead));
        Assert.Equal("https://ereceipt.example/own", ownRead.addres);

        ServerInfo server = new ServerInfo();
        server.type = 1;
        server.serverAdress = "https://repozytorium.example/api";
        Assert.Equal(0, Printer.Api.setServerAddress(server));
        Assert.Equal(0, Printer.Lib.ReadServerInfo());
        ServerInfo read = new ServerInfo();
        read.type = 1;
        Assert.Equal(0, Printer.Api.readServerInfo(ref read));
        Assert.Equal("https://repozytorium.example/api", read.serverAdress);

        EreceiptStatus status = new EreceiptStatus();
        Assert.Equal(0, Printer.Lib.testERceipt());
        Printer.Lib.testReadLastEreceiptStatus();
        Assert.Equal(0, Printer.Api.readLastEreceiptStatus(ref status));
        Assert.Equal(1, status.status);
        PM pm = new PM();
        Printer.Api.readPMInfo(ref pm);
        // The e-receipt's printout number must equal JPKID - 1, the id these tests treat as the
        // newest document.
        Assert.Equal(pm.JPKID - 1, status.printoutNumber);
        Assert.Equal(0, Printer.Lib.testERceiptEx());
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Api.readLastEreceiptStatus(ref status));
        // After an extended e-receipt and a plain receipt, the last status reads 0 instead of 1.
        Assert.Equal(0, status.status);
    }
}
