/*
 * Declares managed mirrors of native records that carry receipts, invoices, reports,
 * electronic-journal reads and device settings across a P/Invoke boundary. Every struct uses
 * sequential layout with Ansi strings, so field order, field types and each SizeConst fix the byte
 * offsets the native side expects. Strings travel as fixed-size inline character buffers rather
 * than pointers, and long fields are aligned to eight bytes, which inserts padding between some
 * fields. Structs holding strings are non-blittable, so the marshaler copies and converts them on
 * each call, and a struct must be passed by reference for values written by native code to come
 * back.
 */
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    /// <summary>
    /// Layout traced: type fills offsets 0–3, four padding bytes put beginNr at 8 and endNr at 16,
    /// options takes 24–26, beginDate 27–37 and endDate 38–48. The 49 bytes are rounded up to 56 so
    /// the long fields stay aligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FiscalMemory
    {
        public int type;
        public long beginNr;
        public long endNr;
        /// <summary>
        /// A ByValTStr buffer counts the terminating null, so these 3 Ansi bytes carry at most two
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string options;
        /// <summary>
        /// Ansi marshaling converts through the system code page, so characters that code page
        /// lacks may not reach the native side unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string beginDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string endDate;
    }
    /// <summary>
    /// Strings fill offsets 0–35, which is already a multiple of four, so startNumber lands at 36
    /// and endNumber at 40 with no padding, for 44 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FiscalMemoryRecords
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string startDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string endDate;
        public int startNumber;
        public int endNumber;
    }
    /// <summary>
    /// The strings end at offset 73, so two padding bytes push deviceType to 76, numberingType to
    /// 80 and ownershipType to 84, for 88 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FiscalizationInfo
    {
        public int status;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
        public string fiscalizationDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string nip;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string registrationNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string PMId;
        public int deviceType;
        public int numberingType;
        public int ownershipType;
    }
    /// <summary>
    /// bmpPath holds at most 255 characters. totalLen sits at 260, crc at 264–268, and the size
    /// rounds up to 272.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IMG
    {
        public int imgId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string bmpPath;
        public int totalLen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string crc;
    }
    /// <summary>
    /// Made of int fields only, so it is blittable and marshals as its 4 raw bytes with no
    /// conversion. The same holds for PaperEjection, PrintEnd, ProtectedMemory, ReadERROR,
    /// StateOfGoodsBase, TotalizersMode and PowerSupplyInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct InfoType
    {
        public int infoType;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct InvoiceOptions
    {
        public int additionalCopies;
        public int buyerNameOption;
        public int sellerNameOption;
        public int isPaid;
        /// <summary>
        /// The sale date is split into three 3-byte fields, each taking at most two characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string saleDateYear;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string saleDateMonth;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string saleDateDay;
        public int printoutSummaryOption;
        public int printoutOption2;
        public int buyerIDType;
        public int printoutOption3;
        public int isReceiver;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentDeadline;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string paymentMethod;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
        public string customer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
        public string issuing;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string systemNumber;
        /// <summary>
        /// 513 and 257 bytes leave room for 512 and 256 characters, the longest texts in this
        /// record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 513)]
        public string additionalInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string buyerName;
    }
    /// <summary>
    /// Layout traced: four ints fill 0–15, name 16–76 and plu 77–108. quantity is pushed to 112 by
    /// three padding bytes. After qtty, ptu and unit end at 152, price moves to 160, then brutto
    /// 168 and discount 176. discountName and itemDescription run to 424, and the size rounds up to
    /// 432.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Item
    {
        public int numberOfLine;
        public int discountType;
        public int discountDescription;
        public int fItemDescription;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string plu;
        public long quantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
        /// <summary>
        /// Two bytes hold a single character plus its terminator; Prepayment.ptu and
        /// SalePossibility.PTU use the same size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string ptu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string unit;
        public long price;
        public long brutto;
        public long discount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string discountName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string itemDescription;
    }
    /// <summary>
    /// rangeTo ends at 51, so four padding bytes put jpkID at 56. The trailing four ints run from
    /// 64 to 79, for 80 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct JPK
    {
        public int state;
        public int rangeType;
        public int documentType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string rangeFrom;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string rangeTo;
        public long jpkID;
        public int isIDZ;
        public int value;
        public int reportNr;
        public int receiptNr;
    }
    /// <summary>
    /// The 262144-byte data buffer makes this struct 263192 bytes, and the marshaler allocates and
    /// copies all of it on every call that passes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct JPKDocRead
    {
        /// <summary>
        /// A nested enum is a type member, not a field, so it adds nothing to the marshaled layout;
        /// this holds for every nested enum here.
        /// </summary>
        public enum StateEnum
        {
            noData = 0
        }
        public int status;
        public int docType;
        public int size;
        public int position;
        public long JPK_ID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string buyerCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 262144)]
        public string data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct JPKDocRequest
    {
        public enum ContentEnum
        {
            header = 0
        }
        /// <summary>
        /// Values are distinct powers of two, so types combine with bitwise or, e.g. receipt |
        /// invoice = 2 | 8 = 10. allTypes, 2047, sets the eleven lowest bits, 1 through 1024.
        /// docType is an int, so a combined value must be cast.
        /// </summary>
        public enum DocTypeEnum
        {
            ignored = 0,
            fiscalReport = 1,
            receipt = 2,
            receiptAbort = 4,
            invoice = 8,
            invoiceAbort = 16,
            dailyReport = 32,
            nonFiscalPrintout = 64,
            event_ = 128,
            image = 256,
            printoutCopy = 512,
            allTypes = 2047
        }
        /// <summary>
        /// state at 0 is followed by four padding bytes so JPK_ID sits at 8. IDZ, content and
        /// docType take 16, 20 and 24, and the 28 bytes round up to 32.
        /// </summary>
        public int state;
        public long JPK_ID;
        public int IDZ;
        public int content;
        public int docType;
    }
    /// <summary>
    /// The two codes fill 0–7 and each description holds up to 99 characters, so the three embedded
    /// status fields start at offset 208 plus any alignment their own types require.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct LastError
    {
        public enum ErrorFromDeviceEnum
        {
            archiveFromEndTransAlreadyRead = 1
        }
        public int errorCodeFromDevice;
        public int errorCodeFromDriver;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string errorDescriptionDevice;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string errorDescriptionDriver;
        public DLEStatus dle;
        public DLE2Status dle2;
        public ENQStatus enq;
    }
    /// <summary>
    /// data takes up to 1023 characters per record, and packetID four.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct LogInfo
    {
        public int status;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string startDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string endDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string logLevel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string module;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string data;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string packetID;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NonFiscalPrintout
    {
        public enum ProtocolEnum
        {
            /// <summary>
            /// Without an explicit value this member is 0, the value an int field holds in a
            /// default-initialized struct. The same goes for PrintoutFromPM.TypeEnum.receipts,
            /// PrintoutFilterEnum.sales and USBConfig.ActionEnum.paramSaveChangesAfterVerification.
            /// </summary>
            lorrerioProtocol
        }
        public int printOutNumber;
        public int headerNumber;
        public int lineNumber;
        public int printOutOption;
        public int textBoldFormat;
        public int textInversFormat;
        public int font;
        public int textCenterFormat;
        public int fontAtributes;
        /// <summary>
        /// Each 65-byte line carries at most 64 characters; longer text is not carried in full.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string line8;
        public int isSystemNumber;
        public int additionalLineNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string additionalLine1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string additionalLine2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string additionalLine3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string systemNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string idTransaction;
        public int isIdTransaction;
        public int protocol;
        public int isEDocumentSendMode;
        public int eDocumentSendMode;
    }

    /// <summary>
    /// PMNumber and PMlable fill 0–30, one padding byte puts JPKID at 32, and the three ints at 40,
    /// 44 and 48 bring the size to 52, rounded to 56.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PM
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string PMNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string PMlable;
        public long JPKID;
        public int firstDRNumber;
        public int usedSpaceAmount;
        public int freeSpaceAmount;
    }
    /// <summary>
    /// cashier ends at 48, so three padding bytes put A at 52. The fourteen ints through mode end
    /// at 107, for 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PTU
    {
        public int numberOfRates;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public string cashier;
        public int A;
        public int B;
        public int C;
        public int D;
        public int E;
        public int F;
        public int G;
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;
        public int mode;
    }
    /// <summary>
    /// packetSend holds up to 1023 characters and packetRead up to 4095. isCrc follows at offset
    /// 5120.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Packet
    {
        public enum FlagIsCRC
        {
            crcEnabled = 1
        }
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string packetSend;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string packetRead;
        public int isCrc;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PaperEjection
    {
        public int linesAmount;
    }
    /// <summary>
    /// value is already aligned at 8 after the two ints, name takes 16–40, and the size rounds to
    /// 48.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Payment
    {
        /// <summary>
        /// Numbering starts at 1, so the default 0 in paymentMethod matches none of these names.
        /// </summary>
        public enum PaymentMethodEnum
        {
            Card = 1,
            Cheque = 2,
            Bon = 3
        }
        public int action;
        public int paymentMethod;
        public long value;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string name;
    }
    /// <summary>
    /// The six date fields fill 0–17, two padding bytes put type at 20, and the remaining strings
    /// run to 87, for 88 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PeriodicReport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string beginYear;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string beginMonth;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string beginDay;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string endYear;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string endMonth;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string endDay;
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
        /// <summary>
        /// Unlike FiscalMemory's long range, this range travels as text of at most ten characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string beginNr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string endNr;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PowerSupplyInfo
    {
        public int powerSupplyMode;
        public int powerSupplyVoltage;
        public int accumulatorVoltage;
        public int batteryVoltage;
        public int accumulatorState;
        public int batteryStatus;
        public int accumulatorLevel;
    }
    /// <summary>
    /// itemName and ptu end at 66, so five padding bytes put value at 72 and extra at 80, for 88
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Prepayment
    {
        public enum ActionEnum
        {
            /// <summary>
            /// 3 is the only action named here, so other action codes must be written as raw ints.
            /// </summary>
            StornoSettlement = 3
        }
        public int action;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string itemName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string ptu;
        public long value;
        public long extra;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PrintEnd
    {
        public int end;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PrintoutFromPM
    {
        public enum TypeEnum
        {
            receipts
        }
        public enum PrintoutFilterEnum
        {
            sales
        }
        public int type;
        public int printoutFilter;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string rangeFrom;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string rangeTo;
    }
    /// <summary>
    /// The version string fills 0–19, so the five ints start at 20 with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PrintoutStatusInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string printoutModuleVersion;
        public int printoutMaxNumberOfSigns;
        public int printoutWidth;
        public int font;
        public int paperCutter;
        public int amountOfPaper;
    }
    /// <summary>
    /// Same layout as VersionInfo: 100 plus 10 bytes with no padding, since only characters are
    /// present.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PrnVersion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string DeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string DeviceVersion;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ProtectedMemory
    {
        public int state;
        public int reportNr;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ReadERROR
    {
        public int lastError;
    }
    /// <summary>
    /// The 24 ints fill 0–95 and uniqueNumber takes up to 14 characters at 96–110. The size rounds
    /// to 112.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ReadSTATUS
    {
        public int lastError;
        public int fiscal;
        public int transaction;
        public int transactionOK;
        public int resetNumber;
        public int Year;
        public int Month;
        public int Day;
        public int ptuA;
        public int ptuB;
        public int ptuC;
        public int ptuD;
        public int ptuE;
        public int ptuF;
        public int ptuG;
        public int receiptAmount;
        public int totalizerA;
        public int totalizerB;
        public int totalizerC;
        public int totalizerD;
        public int totalizerE;
        public int totalizerF;
        public int totalizerG;
        public int cash;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string uniqueNumber;
    }
    /// <summary>
    /// Each date holds up to 24 characters. The pair ends at 49, so two padding bytes put JPKAmount
    /// at 52.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct RepositoryINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string LastShipmentDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string LastCorrectShipmentDate;
        public int JPKAmount;
        public int LastSendJPK;
    }
    /// <summary>
    /// itemName and PTU use the same sizes as Item.name and Item.ptu. After 63 bytes of strings,
    /// one padding byte puts result at 64.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SalePossibility
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string itemName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string PTU;
        public int result;
    }
    /// <summary>
    /// com_name holds at most nine characters and is padded to 12, so the nine ints run from 12 to
    /// 47.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SerialPortParameters
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string com_name;
        public int BaudRate;
        public int ByteSize;
        public int StopBits;
        public int Parity;
        public int ReadTimeout;
        public int WriteTimeout;
        public int FlowControl;
        public int Thread;
        public int mTimeout;
    }
    /// <summary>
    /// serverAdress carries up to 299 characters after the 4-byte type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ServerInfo
    {
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
        public string serverAdress;
    }
    /// <summary>
    /// Like InvoiceOptions, the date is split into three fields of at most two characters each.
    /// password and text take up to 30 characters each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ServiceLock
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string year;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string month;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string day;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string text;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ServiceReveiw
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string serviceman;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct StartInvoice
    {
        public int numberOfLinesReceiverData;
        public int originalAndCpy;
        public int additionalCopy;
        public int invoiceNumber;
        public int upperMargin;
        public int sign;
        public int symbolPL;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string NIP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
        public string paymentDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string paymentMethod;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 28)]
        public string receiverName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 28)]
        public string senderName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string systemNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 28)]
        public string buyerName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 57)]
        public string invoiceNumberStr;

    }
    /// <summary>
    /// Three lines of up to 199 characters each follow numberOfLines. symbolPL lands at 604 and id
    /// holds up to 13 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct StartReceipt
    {
        public int numberOfLines;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string line3;
        public int symbolPL;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string id;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct StateOfGoodsBase
    {
        public int goodsQuantity;
    }
    /// <summary>
    /// host holds up to 127 characters, which puts port exactly at 128 and mTimeout at 132.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TCPIPPortParameters
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string host;
        public int port;
        public int mTimeout;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TotalizersMode
    {
        public int mode;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct USBConfig
    {
        public enum ActionEnum
        {
            paramSaveChangesAfterVerification
        }
        /// <summary>
        /// Each 4-byte string field carries at most three characters.
        /// </summary>
        public int action;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbModemPid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbModemVid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbExtPid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbExtVid;
        public int usbModemType;
        public int usbExtType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbModemInterface;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbExternInterface;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbModemProtocol;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string usbExternProtocol;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct VersionInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string version;
    }
    public enum Flag
    {
        enabled = 1
    }
    public enum EDocumentTypesFlags
    {
        dayReport = 1
    }
    /// <summary>
    /// address holds up to 200 characters and ends at 208. Three padding bytes put size at 212 and
    /// eDocumentTypes at 216, for 220 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct MfHUBSettings
    {
        public int isSizeField;
        public int isDocumentTypeField;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        public string address;
        public int size;
        public int eDocumentTypes;
    }
}
