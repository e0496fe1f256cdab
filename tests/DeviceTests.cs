using System;
using System.IO;
using System.Runtime.InteropServices;
using Lorrerio.NFPDrv;
using Xunit;

public class DeviceTests
{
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
        Assert.Equal(0, Printer.Api.readDrawerState(Kind(4), ref drawer));
        Assert.Equal(1, drawer.drawerState);
        StateOfGoodsBase goods = new StateOfGoodsBase();
        Assert.Equal(0, Printer.Api.readStateOfGoodsBase(Kind(6), ref goods));
        int sold = goods.goodsQuantity;
        Assert.True(sold >= 4);
        Assert.Equal(0, Printer.Lib.testRCPComplete());
        Assert.Equal(0, Printer.Api.readStateOfGoodsBase(Kind(6), ref goods));
        Assert.True(goods.goodsQuantity >= 2 && goods.goodsQuantity <= sold + 2);

        DetailedForFMInfo fm = new DetailedForFMInfo();
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref fm));
        int reports = fm.numberOfDailyReports;
        Assert.Equal(0, Printer.Lib.testDailyReport());
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref fm));
        Assert.Equal(reports + 1, fm.numberOfDailyReports);
        Assert.Equal("PLN", fm.currentCurrencyName);
        DeviceFMInfoVersion2 fm2 = new DeviceFMInfoVersion2();
        Assert.Equal(0, Printer.Api.readDeviceFMInfoVersion2(Kind(10), ref fm2));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), fm2.lastDailyReportDate);
        CacheInfo cache = new CacheInfo();
        Assert.Equal(0, Printer.Api.readCacheInfo(Kind(5), ref cache));
        Assert.True(cache.occupiedPrintoutLinesSize > 0);
        DeviceGeneralInfo general = new DeviceGeneralInfo();
        Assert.Equal(0, Printer.Api.readDeviceGeneralInfo(Kind(0), ref general));
        Assert.Equal("NFPDrv stand-in", general.deviceName);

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
    public void AReadOfAnotherKindThanAskedFails()
    {
        Printer.Open();
        InfoType info = Kind(4);
        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(info));
        Marshal.StructureToPtr(info, ptr, false);
        Assert.Equal(0, Api.ndrv_ioctrl(42, ptr, Marshal.SizeOf(info), 0));
        StateOfGoodsBase goods = new StateOfGoodsBase();
        Assert.Equal(-1, Api.ndrv_ioctrl(59, ptr, Marshal.SizeOf(goods), 0));
        Marshal.FreeHGlobal(ptr);
        Assert.Equal("Information of kind 4 was asked, not 6", DriverTests.LastErrorNow().errorDescriptionDevice);
    }

    [Fact]
    public void AppliesTheConfiguration()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.programBMP());

        Assert.Equal(0, Printer.Lib.testSendUsbConfig());
        USBConfig usb = new USBConfig();
        Assert.Equal(0, Printer.Api.readUSBConfig(ref usb));
        Assert.Equal("13A", usb.usbModemPid);
        Assert.Equal("16A", usb.usbExtVid);

        Assert.Equal(0, Printer.Lib.setPTU());
        Assert.Equal(0, Printer.Lib.testRCP());
        SalePossibility sale = new SalePossibility();
        sale.itemName = "Ziemniaki";
        sale.PTU = "B";
        Assert.Equal(0, Printer.Api.readSalePossibility(ref sale));
        Assert.Equal(0, sale.result);
        sale.PTU = "A";
        Assert.Equal(0, Printer.Api.readSalePossibility(ref sale));
        Assert.Equal(1, sale.result);
        Assert.Equal(0, Printer.Lib.testReadSalePossibility());

        Assert.Equal(0, Printer.Lib.sendBuyerID());
        Assert.Contains("NIP nabywcy: 123-123-12-12", Printer.Printed(() => Printer.Lib.testRCP()));
        ConfigParam param = new ConfigParam();
        param.key = 7;
        param.value = "wartosc";
        Assert.Contains("config parameter 7 = wartosc", Printer.Logged(() => Assert.Equal(0, Printer.Api.sendConfigParam(param))));
        Assert.Contains("Ziemniaki  A", Printer.Printed(() => Assert.Equal(0, Printer.Lib.testPrintDatabaseControl())));
        Assert.Equal(1, Printer.Lib.testSendPacket());
        Assert.Equal(0, Printer.Lib.testRecountCurrencyMode());
        ServiceLock serviceLock = new ServiceLock();
        Assert.Equal(0, Printer.Api.readServiceLock(ref serviceLock));
        Assert.Equal(DateTime.Now.AddYears(1).ToString("yy"), serviceLock.year);
        Assert.Equal(0, Printer.Lib.testReadServiceLockDate());

        CurrencyChange currency = new CurrencyChange();
        currency.year = "26";
        currency.month = "12";
        currency.day = "14";
        currency.currencyName = "EUR";
        currency.exchangeRate = "4.50";
        Assert.Contains("Zmiana waluty na EUR kurs 4.50", Printer.Printed(() => Assert.Equal(0, Printer.Api.currencyChange(currency))));
        DetailedForFMInfo fm = new DetailedForFMInfo();
        InfoType info = Kind(1);
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(info, ref fm));
        Assert.Equal("EUR", fm.currentCurrencyName);
        currency.currencyName = "PLN";
        Assert.Equal(0, Printer.Api.currencyChange(currency));
    }

    [Fact]
    public void ConfigurationErrors()
    {
        Printer.Open();
        DetailedForFMInfo fm = new DetailedForFMInfo();
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref fm));
        Assert.Equal(0, Printer.Lib.testCurrencyChange());
        CurrencyChange change = new CurrencyChange();
        change.year = "22";
        change.month = "13";
        change.day = "11";
        change.currencyName = "EUR";
        Assert.Equal(-1, Printer.Api.currencyChange(change));
        DetailedForFMInfo after = new DetailedForFMInfo();
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(Kind(1), ref after));
        Assert.Equal(fm.numberOfRecords, after.numberOfRecords);
        Assert.Equal(fm.currentCurrencyName, after.currentCurrencyName);

        string logo = "logo-zmienione.bmp";
        File.Copy("../../LorrerioBW.bmp", logo, true);
        IMG img = new IMG();
        img.bmpPath = logo;
        Assert.Equal(0, Printer.Api.programBMP(img));
        File.AppendAllText(logo, "zmiana");
        IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(img));
        Marshal.StructureToPtr(img, data, false);
        Assert.Equal(0, Api.ndrv_ioctrl(36, data, Marshal.SizeOf(img), 0));
        string kept = ((IMG)Marshal.PtrToStructure(data, typeof(IMG))).crc;
        Assert.Equal(0, Api.ndrv_ioctrl(37, data, Marshal.SizeOf(img), 0));
        Assert.NotEqual(kept, ((IMG)Marshal.PtrToStructure(data, typeof(IMG))).crc);
        Marshal.FreeHGlobal(data);
    }

    [Fact]
    public void KeepsEReceiptSettingsAndServers()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testERceiptCfgEx());
        EReceiptCfg cfg = new EReceiptCfg();
        cfg.typeK = (int)EReceiptCfg.TypeKEnum.typeKTransmissionParametersEx;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref cfg));
        Assert.Equal(10, cfg.timeout);
        Assert.Equal(100, cfg.messageTimeout);
        Assert.Equal(2, cfg.format);
        cfg.typeK = 1;
        Assert.Equal(0, Printer.Api.readEReceiptCfg(ref cfg));
        Assert.Equal(1, cfg.format);
        Assert.Equal(0, Printer.Lib.testERceiptCfg());
        EReceiptCfg own = new EReceiptCfg();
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
        Assert.Equal(0, Printer.Lib.testReadLastEreceiptStatus());
        Assert.Equal(0, Printer.Api.readLastEreceiptStatus(ref status));
        Assert.Equal(1, status.status);
        PM pm = new PM();
        Printer.Api.readPMInfo(ref pm);
        Assert.Equal(pm.JPKID - 1, status.printoutNumber);
        Assert.Equal(0, Printer.Lib.testERceiptEx());
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Api.readLastEreceiptStatus(ref status));
        Assert.Equal(0, status.status);
    }
}
