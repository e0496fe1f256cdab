/*
 * Stand-in for the maker's fiscal printer driver NFPDrv.dll (see nfpdrv.c): the records that
 * the library's C# structs marshal, byte for byte (default sequential layout, ByValTStr as char
 * arrays, C# long as 64 bits). Numbered runs of fields (line1..line8, bailIn1..bailIn32) are
 * arrays here, which gives the same offsets.
 */
#include <stdint.h>

typedef int32_t i32;
typedef int64_t i64;

typedef struct { char tillNumber[9], cashier[33]; } AbortTransaction;
/* BailIn, BailInStorno, BailOut and BailOutStorno share this layout. */
typedef struct { i64 amount; i32 conteinerNumber; i64 quantity; char qtty[11]; } BailIn;
typedef struct { i32 bailType, number; i64 quantity; char qtty[11]; i64 price, value; } BailInReceiptLine;
typedef struct { char id[17]; } BuyerID;
typedef struct { i32 fullByteSize, fullPrintoutLinesSize, criticalByteSize, criticalPrintoutLinesSize, occupiedSize, occupiedPrintoutLinesSize; } CacheInfo;
typedef struct { i32 param; i64 cash; char cashNumber[10], cashier[35]; } CashInOut;
typedef struct { char cashNumber[9], cashier[33]; } CashState;
typedef struct { i32 action; char cashier[33], cashNumber[9]; } Cashier;
typedef struct {
    i32 type; char change[9], cashier[33], cashNumber[9];
    char cardName[8][17], chequeName[4][17], bonName[4][17], begin[16], end[16];
    i64 income, cash, card[8], cheque[4], bon[4], cashIn, containersIn, cashOut, containersOut, cashState;
    char receiptQuantity[6], abortQuantity[6], stornoQuantity[6];
} ChangeReport;
typedef struct {
    i32 bailInCount, bailOutCount, paymentMethodsCount, fCash, paymentType[16];
    char change[9], tillNumber[9], cashier[33], begin[16], end[16];
    char paymentMethodName[16][17], bailInName[32][25], bailOutName[32][25];
    i64 income, cash, payment, outcome, payout, paymentMethod[16], bailInSum, bailIn[32], bailOutSum, bailOut[32], tillStatus;
    char receiptCount[10], receiptAbortCount[10], stornoCount[10];
} ChangeReport2;
typedef struct { i32 key; char value[257]; } ConfigParam;
typedef struct { char year[3], month[3], day[3], hour[3], minute[3], second[3], currencyName[4], exchangeRate[14]; i32 printoutMode; } CurrencyChange;
typedef struct {
    i32 lastError, lastPrintoutNr, lastReceiptNr, noPossibilityToProcessOrders, printerDuringDailyReport,
        syncVerificationOfTheCopyE, printerWaitsForInteractionWithTheUser, printerInMenu, paperOut,
        printMechanismError, openPrinterCover, lastCommandError, transactionMode,
        additionalLinesInReceiptMode, duringPrinting, endingPaper;
} DLE2Status;
typedef struct { i32 isOnline, isPaperOut, isPrinterErr, isComm; } DLEStatus;
typedef struct { char year[3], month[3], day[3], cashNumber[9], cashier[33]; } DailyReport;
typedef struct { i32 action; char name[41], PTU[2], cashier[33], cashNumber[9]; } DatabaseControl;
typedef struct { char powerSupplyConnected[20], powerSupplyVoltage[20], accumulatorVoltage[20], batteryVlotage[20]; } DetailedAboutPower;

typedef struct { i32 type; i64 beginNr, endNr; char options[3], beginDate[11], endDate[11]; } FiscalMemory;
typedef struct { char startDate[18], endDate[18]; i32 startNumber, endNumber; } FiscalMemoryRecords;
typedef struct { i32 status; char fiscalizationDate[19], nip[14], registrationNumber[16], PMId[21]; i32 deviceType, numberingType, ownershipType; } FiscalizationInfo;
typedef struct { i32 imgId; char bmpPath[256]; i32 totalLen; char crc[5]; } IMG;
typedef struct { i32 infoType; } InfoType;
typedef struct {
    i32 additionalCopies, buyerNameOption, sellerNameOption, isPaid;
    char saleDateYear[3], saleDateMonth[3], saleDateDay[3];
    i32 printoutSummaryOption, printoutOption2, buyerIDType, printoutOption3, isReceiver;
    char paymentDeadline[17], paymentMethod[21], customer[27], issuing[27], paid[30], systemNumber[31], additionalInfo[513], buyerName[257];
} InvoiceOptions;
typedef struct {
    i32 numberOfLine, discountType, discountDescription, fItemDescription;
    char name[61], plu[32]; i64 quantity; char qtty[11], ptu[2], unit[20];
    i64 price, brutto, discount; char discountName[41], itemDescription[200];
} Item;
typedef struct { i32 state, rangeType, documentType; char rangeFrom[20], rangeTo[20]; i64 jpkID; i32 isIDZ, value, reportNr, receiptNr; } JPK;
typedef struct { i32 status, docType, size, position; i64 JPK_ID; char buyerCode[1024], data[262144]; } JPKDocRead;
typedef struct { i32 state; i64 JPK_ID; i32 IDZ, content, docType; } JPKDocRequest;
typedef struct { i32 printerMode, lastCommandOK, transactionMode, lastTransactionOK; } ENQStatus;
typedef struct {
    i32 errorCodeFromDevice, errorCodeFromDriver; char errorDescriptionDevice[100], errorDescriptionDriver[100];
    DLEStatus dle; DLE2Status dle2; ENQStatus enq;
} LastError;
typedef struct {
    i32 printOutNumber, headerNumber, lineNumber, printOutOption, textBoldFormat, textInversFormat, font, textCenterFormat, fontAtributes;
    char line[8][65]; i32 isSystemNumber, additionalLineNumber; char additionalLine[3][65], systemNumber[17], idTransaction[100];
    i32 isIdTransaction, protocol, isEDocumentSendMode, eDocumentSendMode;
} NonFiscalPrintout;
typedef struct { char PMNumber[6], PMlable[25]; i64 JPKID; i32 firstDRNumber, usedSpaceAmount, freeSpaceAmount; } PM;
typedef struct { i32 numberOfRates; char cashNumber[10], cashier[35]; i32 rate[7], year, month, day, hour, minute, second, mode; } PTU;
typedef struct { char packetSend[1024], packetRead[4096]; i32 isCrc; } Packet;
typedef struct { i32 linesAmount; } PaperEjection;
typedef struct { i32 action, paymentMethod; i64 value; char name[25]; } Payment;
typedef struct {
    char beginYear[3], beginMonth[3], beginDay[3], endYear[3], endMonth[3], endDay[3];
    i32 type; char cashier[33], cashNumber[9], beginNr[11], endNr[11];
} PeriodicReport;
typedef struct { i32 powerSupplyMode, powerSupplyVoltage, accumulatorVoltage, batteryVoltage, accumulatorState, batteryStatus, accumulatorLevel; } PowerSupplyInfo;
typedef struct { i32 action; char itemName[61], ptu[2]; i64 value, extra; } Prepayment;
typedef struct { i32 end; } PrintEnd;
typedef struct { i32 type, printoutFilter; char rangeFrom[20], rangeTo[20]; } PrintoutFromPM;
typedef struct { char printoutModuleVersion[20]; i32 printoutMaxNumberOfSigns, printoutWidth, font, paperCutter, amountOfPaper; } PrintoutStatusInfo;
typedef struct { i32 lastError; } ReadERROR;
typedef struct {
    i32 lastError, fiscal, transaction, transactionOK, resetNumber, Year, Month, Day, ptu[7], receiptAmount, totalizer[7], cash;
    char uniqueNumber[15];
} ReadSTATUS;
typedef struct { char LastShipmentDate[25], LastCorrectShipmentDate[25]; i32 JPKAmount, LastSendJPK; } RepositoryINFO;
typedef struct { char itemName[61], PTU[2]; i32 result; } SalePossibility;
typedef struct { char com_name[10]; i32 BaudRate, ByteSize, StopBits, Parity, ReadTimeout, WriteTimeout, FlowControl, Thread, mTimeout; } SerialPortParameters;
typedef struct { i32 type; char serverAdress[300]; } ServerInfo;
typedef struct { char year[3], month[3], day[3], password[31], text[31]; } ServiceLock;
typedef struct {
    i32 numberOfLinesReceiverData, originalAndCpy, additionalCopy, invoiceNumber, upperMargin, sign, symbolPL;
    char line[8][61], NIP[15], paymentDate[18], paymentMethod[21], receiverName[28], senderName[28], systemNumber[31], buyerName[28], invoiceNumberStr[57];
} StartInvoice;
typedef struct { i32 numberOfLines; char line[3][200]; i32 symbolPL; char id[14]; } StartReceipt;
typedef struct { i32 goodsQuantity; } StateOfGoodsBase;
typedef struct { char host[128]; i32 port, mTimeout; } TCPIPPortParameters;
typedef struct { i32 mode; } TotalizersMode;
typedef struct {
    i32 action; char usbModemPid[4], usbModemVid[4], usbExtPid[4], usbExtVid[4];
    i32 usbModemType, usbExtType; char usbModemInterface[4], usbExternInterface[4], usbModemProtocol[4], usbExternProtocol[4];
} USBConfig;
typedef struct { i32 isSizeField, isDocumentTypeField; char address[201]; i32 size, eDocumentTypes; } MfHUBSettings;

typedef struct {
    i32 FMSize, recordSize, operatingMode; char uniqueNumber[30], NIP[30];
    i32 maxNumberOfRecords, numberOfRecords, maxNumberOfDailyReports, numberOfDailyReports, maxNumberOfRAMResets, numebrOfRAMResets,
        maxNumberOfPTUChanges, numberOfPTUChanges, maxNumberOfCurrencyChanges, numberOfCurrencyChanges;
    char dateOfFiscalisation[20], dateOfClosingFiscalMode[20], currentCurrencyName[20];
} DetailedForFMInfo;
typedef struct {
    i32 FMSize, recordSize, operatingMode; char uniqueNumber[30], NIP[20];
    i32 maxNumberOfRecords, numberOfRecords, maxNumberOfDailyReports, numberOfDailyReports, maxNumberOfRAMResets, numebrOfRAMResets,
        maxNumberOfPTUChanges, numberOfPTUChanges, maxNumberOfCurrencyChanges, numberOfCurrencyChanges;
    char dateOfFiscalisation[20], dateOfClosingFiscalMode[20], currentCurrencyName[20], lastDailyReportDate[20], lastFMRecordDate[20];
} DeviceFMInfoVersion2;
typedef struct {
    i32 numberOfGeneralEvents, maxNumberOfGeneralEvents, numberOfFiscalDocs, maxNumberOfFiscalDocs, numberOfPublicKeyChanges,
        numberOfDiscountRatesChanges, numberOfDiscountGroupsChanges, numberOfServicesInspection, eventsDataSize, maxEventsDataSize;
    char registrationNumber[30];
} DeviceFMInfoVersion3;
typedef struct {
    i32 numberOfRecords, maxNumberOfRecords, numberOfDiscountRatesChanges, numberOfDiscountGroupsChanges,
        numberOfServicesInspection, maxNumberOfServicesInspection, dataSize, maxDataSize, producerOptions;
} DeviceFMInfoVersion4;
typedef struct {
    char deviceName[60], programVersion[100], printingModuleVersion[100], systemName[100], systemVersion[100];
    i32 numberOfDisplays, printWidth, electronicCopy, fiscalMemorySize;
} DeviceGeneralInfo;
typedef struct { i32 PTUNumber, discountType, discountNumber; i64 sales, discount; char discountDescription[21]; } DiscountOrMarkupToPTU;
typedef struct { i32 discountType, discountNumber; i64 subtotal, discount; char discountDescription[21]; } DiscountOrMarkupToSubtotal;
typedef struct { i32 discountType; char discountName[21]; i64 value; } DiscountOrMarkupToTransaction;
typedef struct { i32 action; char text[500]; } DisplayCONTROL;
typedef struct { i32 drawerState; } DrawerState;
typedef struct { i32 mode, searchingType, number, dataType, status, totalSize, position, size; char data[262144]; } EDocument;
typedef struct { i32 mode, protocol, status, count, JPKID; } EDocumentBaseInfo;
typedef struct { i32 certType, totalDataSize, dataOffset; char data[2048]; } EDocumentCert;
typedef struct { i32 strategy, compression, filter; } EDocumentVisualization;
typedef struct { char data[101]; i32 type, isProtocol, isMode, protocol, mode; } EReceipt;
typedef struct {
    i32 typeK; char addres[201]; i32 encryption, format, protocol; char key[65];
    i32 mode, timeout, messageTimeout, checkConnection, documentTypesAllowed, changeAddressFromMenu, changeAddressByPacket,
        autoId, allowToCreateEReceipt, allowToSendEReceipt;
} EReceiptCfg;
typedef struct {
    i32 action, discount, numberOfLinesFooter, wordPaid, receiverSettings, discountType, senderSettings;
    char code[9], line[3][61], paid[30], receiverName[41], senderName[41];
    i64 payment, total; i32 discountValue;
} EndInvoice;
typedef struct {
    i32 action, discount, numberOfLines, discountType; char cashierName[33], line[3][41];
    i64 value, total, discountValue;
} EndReceipt;
typedef struct {
    i32 DiscountType, fCash, fCard, fCheque, fBon, fContainerIn, fContainerOut, fRest;
    i64 sum, discount, cash, card, cheque, bon; char line[5][41], cardName[17], chequeName[17], bonName[17];
    i64 containerIn, containerOut, rest; char casheirName[33];
} EndReceiptWithPaymentMethods1;
typedef struct {
    i32 numberOfLines, end, summary, DSPSign, discountType, bailInCount, bailOutCount, fSystemNumber, paymentMethodsCount,
        fRest, fPayment, paymentMethodType[16];
    char tillNumber[9], cashier[33], systemNumber[513], line[3][41], paymentMethodName[16][25];
    char bailInNumber[32][4], bailInAmount[32][16], bailOutNumber[32][4], bailOutAmount[32][16];
    i64 total, DSP, discount, payment, paymentMethod[16], rest, bailIn[32], bailOut[32];
    char systemNumberLong[513];
} EndReceiptWithPaymentMethods2;
typedef struct { i32 status, printoutNumber; } EreceiptStatus;
typedef struct { i32 mode; char errorID[5], packetID[10]; } ErrorsControl;
typedef struct { i64 recordNumber; i32 recordID, fullDataSize; char data[40960]; } FMReadRecord;

typedef struct {
    i32 fEnd, bailInCount, bailOutCount, itemCount, nonFicalPrintoutCount, discountSubtotalPos;
    StartReceipt startReceipt; Item item[200]; EndReceipt endReceipt;
    EndReceiptWithPaymentMethods1 endReceipt1; EndReceiptWithPaymentMethods2 endReceipt2;
    NonFiscalPrintout nonFiscalPrintout[200]; PrintEnd printEnd; BailIn bailIn[100], bailOut[100];
    DiscountOrMarkupToTransaction discountOrMarkupToTransaction[2]; DiscountOrMarkupToPTU discountOrMarkupToPTU[7];
    DiscountOrMarkupToSubtotal discountOrMarkupToSubtotal; Payment payment; EReceipt eReceipt;
} ReceiptComplete;
typedef struct {
    i32 fInvoiceOptions, itemCount; StartInvoice startInvoice; Item item[200];
    EndInvoice endInvoice; EndReceipt endInvoiceWOpt; InvoiceOptions invoiceOptions;
} InvoiceComplete;
