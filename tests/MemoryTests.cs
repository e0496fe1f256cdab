/*
 * Tests fiscal memory, protected memory and e-document reads. ReadRecords sets a range by date or
 * number and pulls records until one with number 0. FiscalMemoryCount reads the record total, and
 * LastDocument takes the newest document id from the protected memory info. Tests first print
 * documents or reports so that the reads have known content, then compare ids, types and data with
 * what was just printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorrerio.NFPDrv;
using Xunit;

public class MemoryTests
{
    /// <summary>
    /// Today's date in the yyyy-MM-dd form that the records and reports carry.
    /// </summary>
    static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

    static List<FMReadRecord> ReadRecords(FiscalMemoryRecords range, bool byDate)
    {
        Assert.Equal(0, byDate ? Printer.Api.setStartEndEVentDate(range) : Printer.Api.setStartEndEVentNr(range));
        List<FMReadRecord> records = new List<FMReadRecord>();
        FMReadRecord record;
        // Each readFMRecord call returns one record of the range set above. A record number of 0
        // marks the end and is not added, so an empty range yields an empty list.
        do
        {
            record = new FMReadRecord();
            Assert.Equal(0, Printer.Api.readFMRecord(ref record));
            if (record.recordNumber != 0)
                records.Add(record);
        } while (record.recordNumber != 0);
        return records;
    }

    static int FiscalMemoryCount()
    {
        DeviceFMInfoVersion4 fm = new DeviceFMInfoVersion4();
        // Info type 8 is the block whose numberOfRecords gives the fiscal memory count.
        Assert.Equal(0, Printer.Api.readDeviceInfoVersion4(new InfoType { infoType = 8 }, ref fm));
        return fm.numberOfRecords;
    }

    [Fact]
    public void ReadsFiscalMemoryRecords()
    {
        Printer.Open();
        int before = FiscalMemoryCount();
        Assert.Equal(0, Printer.Lib.testDailyReport());
        Assert.Equal(0, Printer.Lib.setPTU());
        // The daily report and the rate setting together add two fiscal memory records.
        Assert.Equal(before + 2, FiscalMemoryCount());
        string logged = Printer.Logged(() => Printer.Lib.ReadFiscalMemoryRecordsByNumber());
        // Splitting on "id=47 " yields one more piece than there are occurrences, so Length - 1
        // counts them; one is expected per record.
        Assert.Equal(before + 2, logged.Split(new[] { "id=47 " }, StringSplitOptions.None).Length - 1);
        Printer.Lib.ReadFiscalMemoryRecordsByDate();

        FiscalMemoryRecords range = new FiscalMemoryRecords();
        range.startDate = Today;
        range.endDate = Today;
        List<FMReadRecord> records = ReadRecords(range, true);
        Assert.True(records.Count >= 2);
        // The daily report and the rate record are the last two records of today, in that order;
        // the daily one must be record before + 1.
        FMReadRecord daily = records[records.Count - 2], rates = records[records.Count - 1];
        Assert.Equal(before + 1, daily.recordNumber);
        Assert.Equal(1, daily.recordID);
        Assert.StartsWith(Today + " ", daily.data);
        Assert.Contains("Raport dobowy nr", daily.data);
        Assert.Equal(4, rates.recordID);
        Assert.EndsWith("Stawki PTU: A 23% B 8% C 5% D 0%", rates.data);
    }

    [Fact]
    public void PrintsTheMemoryReports()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testDailyReport());
        int last = FiscalMemoryCount();
        PeriodicReport periodic = new PeriodicReport();
        // Begin and end are both today as two-digit year, month and day, so the report covers only
        // this day.
        periodic.beginYear = periodic.endYear = DateTime.Now.ToString("yy");
        periodic.beginMonth = periodic.endMonth = DateTime.Now.ToString("MM");
        periodic.beginDay = periodic.endDay = DateTime.Now.ToString("dd");
        string byDate = Printer.Printed(() => Assert.Equal(0, Printer.Api.periodicReportByDate(periodic, 0)));
        Assert.Contains("RAPORT OKRESOWY", byDate);
        Assert.Contains(last + " " + Today, byDate);
        Assert.DoesNotContain("Stawki PTU", byDate);
        DetailedForFMInfo counts = new DetailedForFMInfo();
        Assert.Equal(0, Printer.Api.readDetailedForFMInfo(new InfoType { infoType = 1 }, ref counts));
        // Numbers are passed as strings; begin and end both equal the current daily report count,
        // so only the latest report is covered.
        periodic.beginNr = periodic.endNr = counts.numberOfDailyReports.ToString();
        string dailyByNumber = Printer.Printed(() => Assert.Equal(0, Printer.Api.periodicReportByNumber(periodic, 0)));
        Assert.Contains(last + " " + Today, dailyByNumber);
        Assert.Contains("Raport dobowy nr " + counts.numberOfDailyReports + ": ", dailyByNumber);
        Assert.Contains("Liczba zapisow 1", dailyByNumber);
        Assert.Equal(0, Printer.Lib.setPTU());
        FiscalMemory fm = new FiscalMemory();
        // The range spans the last daily report and the rate record that setPTU added right after
        // it.
        fm.beginNr = last;
        fm.endNr = last + 1;
        string byNumber = Printer.Printed(() => Assert.Equal(0, Printer.Api.reportOfEntriesInFMByNr(fm, 0)));
        Assert.Contains("Raport dobowy nr", byNumber);
        Assert.Contains("Stawki PTU", byNumber);
        fm.beginDate = fm.endDate = Today;
        Assert.Contains("RAPORT Z PAMIECI FISKALNEJ", Printer.Printed(() => Assert.Equal(0, Printer.Api.reportOfEntriesInFMBytDate(fm, 0))));

        PM pm = new PM();
        Assert.Equal(0, Printer.Lib.testRCP());
        Assert.Equal(0, Printer.Api.readPMInfo(ref pm));
        PrintoutFromPM fromPM = new PrintoutFromPM();
        // JPKID - 1 is the receipt just printed, and the copy range covers only that document.
        fromPM.rangeFrom = fromPM.rangeTo = (pm.JPKID - 1).ToString();
        string copy = Printer.Printed(() => Assert.Equal(0, Printer.Api.printoutFromPM(fromPM, 0)));
        Assert.Contains("KOPIA JPK_ID " + (pm.JPKID - 1) + "\n", copy);
        Assert.Contains("Ziemniaki", copy);
        Assert.Equal(0, Printer.Lib.testPrintoutFromPM());
        JPK jpk = new JPK();
        jpk.documentType = (int)JPKDocRequest.DocTypeEnum.dailyReport;
        // With documentType set to daily report, the output holds report data and not the
        // receipt's item.
        string data = Printer.Printed(() => Assert.Equal(0, Printer.Api.printourDataJPK(jpk, 0)));
        Assert.Contains("RAPORT DOBOWY FISKALNY", data);
        Assert.DoesNotContain("Ziemniaki", data);
    }

    /// <summary>
    /// As used below, content 0 returns the header and content 1 the body. docType is passed as
    /// given; a type the document does not match yields status noData.
    /// </summary>
    static JPKDocRead ReadDoc(long id, int content, int docType)
    {
        JPKDocRequest request = new JPKDocRequest();
        request.JPK_ID = id;
        request.content = content;
        request.docType = docType;
        JPKDocRead read = new JPKDocRead();
        Assert.Equal(0, Printer.Api.readJPKDoc(request, ref read));
        return read;
    }

    static long LastDocument()
    {
        PM pm = new PM();
        Assert.Equal(0, Printer.Api.readPMInfo(ref pm));
        // PM's JPKID is treated as the next id to be assigned, so one less is the newest stored
        // document.
        return pm.JPKID - 1;
    }

    [Fact]
    public void ReadsProtectedMemoryDocuments()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testRCPAbort());
        Assert.Equal(0, Printer.Lib.testINV());
        Assert.Equal(0, Printer.Lib.testNonFiscalPrintout());
        Assert.Equal(0, Printer.Lib.testRCP());
        Printer.Lib.ReadProtectedMemoryRecords();
        long id = LastDocument();
        JPKDocRead header = ReadDoc(id, 0, 0x1FF);
        Assert.Equal((int)JPKDocRequest.DocTypeEnum.receipt, header.docType);
        Assert.Equal(id, header.JPK_ID);
        Assert.StartsWith("JPK_ID " + id + " PARAGON FISKALNY", header.data);
        Assert.Contains("Ziemniaki", ReadDoc(id, 1, 0x1FF).data);
        // The four documents printed above sit at consecutive ids, so id - 1 to id - 3 give the
        // non-fiscal printout, the invoice and the aborted receipt, in reverse print order.
        Assert.Equal((int)JPKDocRequest.DocTypeEnum.nonFiscalPrintout, ReadDoc(id - 1, 0, 0x1FF).docType);
        Assert.Equal((int)JPKDocRequest.DocTypeEnum.invoice, ReadDoc(id - 2, 0, 0x1FF).docType);
        Assert.Equal((int)JPKDocRequest.DocTypeEnum.receiptAbort, ReadDoc(id - 3, 0, 0x1FF).docType);
        Assert.Equal((int)JPKDocRead.StateEnum.noData, ReadDoc(id, 0, (int)JPKDocRequest.DocTypeEnum.invoice).status);

        RepositoryINFO repository = new RepositoryINFO();
        Assert.Equal(0, Printer.Lib.testReadRepositoryInfo());
        Assert.Equal(0, Printer.Api.readRepositoryInfo(ref repository));
        // JPKAmount is expected to be one more than the newest id; for example, 41 when the last
        // document is 40.
        Assert.Equal(id + 1, repository.JPKAmount);
    }

    static EDocumentBaseInfo Base()
    {
        EDocumentBaseInfo info = new EDocumentBaseInfo();
        Assert.Equal(0, Printer.Api.readEDocumentBaseInfo(ref info));
        return info;
    }

    [Fact]
    public void ReadsEDocuments()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testRCP());
        // Document 0's body is captured before the visualization helper writes its file, which
        // must then hold the same text.
        string first = ReadDoc(0, 1, 0x3FF).data;
        string file = "\\obraz.png";
        // Deleting first ensures that the file compared below was written by this helper run.
        File.Delete(file);
        Assert.Equal(0, Printer.Lib.testReadEDocumentVisualization());
        Assert.Equal(first, File.ReadAllText(file));

        EDocument xml = new EDocument();
        xml.number = (int)LastDocument();
        Assert.Equal(0, Printer.Api.readEDocumentData(ref xml));
        // An existing document reads with status sendingData and carries its XML data.
        Assert.Equal((int)EDocument.StatusEnum.sendingData, xml.status);
        Assert.Contains("<line>Ziemniaki</line>", xml.data);
        Printer.Lib.testReadEDocumentData();

        Printer.Lib.testSetEDocumentVisualizationParams();
        Printer.Lib.testReadEDocumentVisualizationParams();
        EDocumentVisualization visualization = new EDocumentVisualization();
        Assert.Equal(0, Printer.Api.readEDocumentVisualizationParams(ref visualization));
        Assert.Equal(2, visualization.filter);
        Printer.Lib.testSetEDocumentMfHubSettings();
        Printer.Lib.testReadEDocumentMfHubSettings();
        MfHUBSettings hub = new MfHUBSettings();
        Assert.Equal(0, Printer.Api.readMfHubSettings(ref hub));
        Assert.Equal("https://address.com", hub.address);
        Printer.Lib.testEDocumentCertProgramming();
        // This certificate block is expected to be refused with -1.
        Assert.Equal(-1, Printer.Api.eDocumentCertProgramming(new EDocumentCert { totalDataSize = 4, dataOffset = 0, data = "Dane tutaj" }));
    }

    [Fact]
    public void ARemovedEDocumentLeavesTheBaseButStaysInProtectedMemory()
    {
        Printer.Open();
        Assert.Equal(0, Printer.Lib.testRCP());
        long id = LastDocument();
        Printer.Lib.testReadEDocumentBaseInfo();
        EDocumentBaseInfo before = Base();
        Assert.Equal(id, before.JPKID);
        // Removal succeeds once and drops the base count by one; removing the same id again
        // returns -1.
        Assert.Equal(0, Printer.Api.removeEDocumentFromBase(new EDocumentBaseInfo { JPKID = (int)id }));
        Assert.Equal(before.count - 1, Base().count);
        Assert.Equal(-1, Printer.Api.removeEDocumentFromBase(new EDocumentBaseInfo { JPKID = (int)id }));
        // Protected memory still returns the document body after removal, while readEDocumentData
        // reports noData.
        Assert.Contains("Ziemniaki", ReadDoc(id, 1, 0x1FF).data);
        EDocument gone = new EDocument();
        gone.number = (int)id;
        Assert.Equal(0, Printer.Api.readEDocumentData(ref gone));
        Assert.Equal((int)EDocument.StatusEnum.noData, gone.status);
    }

    [Fact]
    public void ADocumentLongerThanOnePartArrivesWholeThroughGetNextPart()
    {
        Printer.Open();
        NonFiscalPrintout line = new NonFiscalPrintout();
        line.line1 = new string('x', 64);
        Assert.Equal(0, Printer.Api.startNonfiscalPrintout(new NonFiscalPrintout(), 0));
        // 3100 lines of 64 characters make a document large enough to need more than one part.
        for (int i = 0; i < 3100; i++)
            Printer.Api.addLineNonfiscalPrintout(line, 0);
        Assert.Equal(0, Printer.Api.endNonfiscalPrintout(new NonFiscalPrintout(), 0));
        long id = LastDocument();

        EDocument part = new EDocument();
        part.number = (int)id;
        part.dataType = (int)EDocument.DataTypeEnum.bmpFrame;
        StringBuilder received = new StringBuilder();
        int parts = 0;
        // The first call reads from the start, and mode switches to getNextPart after each part.
        // Each part's position must equal the characters received so far, and the loop ends on any
        // status other than sendingData.
        while (true)
        {
            Assert.Equal(0, Printer.Api.readEDocumentData(ref part));
            if (part.status != (int)EDocument.StatusEnum.sendingData)
                break;
            Assert.Equal(received.Length, part.position);
            received.Append(part.data);
            part.mode = (int)EDocument.ModeEnum.getNextPart;
            parts++;
        }
        Assert.Equal((int)EDocument.StatusEnum.enofData, part.status);
        Assert.Equal(2, parts);
        // The joined parts are Base64 of the document's UTF-8 text, so decoding them must give the
        // body read from protected memory.
        Assert.Equal(ReadDoc(id, 1, 0x1FF).data, Encoding.UTF8.GetString(Convert.FromBase64String(received.ToString())));
    }
}
