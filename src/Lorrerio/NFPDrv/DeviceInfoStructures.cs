/*
 * Declares value types and enums that mirror native driver records, so unmanaged calls can fill
 * them or read them through the platform marshaler. None of the structs has a layout attribute, so
 * C# gives each one sequential layout. The marshaler therefore places fields in declaration order,
 * with 4-byte ints, 8-byte longs and inline fixed-length character buffers for strings. Some
 * records come in versioned or variant forms that share leading fields but differ in buffer sizes
 * and trailing fields, so they cannot stand in for one another. Nested enums name some integer
 * codes, while the fields themselves stay plain int.
 */
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    /// <summary>
    /// Field order and every SizeConst form the binary contract with the native side; inserting,
    /// removing or reordering a field shifts every later offset.
    /// </summary>
    public struct DetailedForFMInfo
    {
        public int FMSize;
        public int recordSize;
        public int operatingMode;
        /// <summary>
        /// ByValTStr embeds a buffer of SizeConst characters; when marshaled to native, a longer
        /// string is cut to SizeConst minus one characters so a terminating null fits, so at most
        /// 29 characters survive here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string uniqueNumber;
        /// <summary>
        /// This buffer is 30 characters, while DeviceFMInfoVersion2 gives the same field 20; a
        /// 25-character value survives here but is cut to 19 characters there.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string NIP;
        public int maxNumberOfRecords;
        public int numberOfRecords;
        public int maxNumberOfDailyReports;
        public int numberOfDailyReports;
        public int maxNumberOfRAMResets;
        public int numebrOfRAMResets;
        public int maxNumberOfPTUChanges;
        public int numberOfPTUChanges;
        public int maxNumberOfCurrencyChanges;
        public int numberOfCurrencyChanges;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string dateOfFiscalisation;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string dateOfClosingFiscalMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string currentCurrencyName;
    }

    /// <summary>
    /// Repeats the leading counters of DetailedForFMInfo, but its smaller NIP buffer moves every
    /// later field, and two more date buffers follow currentCurrencyName, so the two types cannot
    /// be reinterpreted as each other.
    /// </summary>
    public struct DeviceFMInfoVersion2
    {
        public int FMSize;
        public int recordSize;
        public int operatingMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string uniqueNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string NIP;
        public int maxNumberOfRecords;
        public int numberOfRecords;
        public int maxNumberOfDailyReports;
        public int numberOfDailyReports;
        public int maxNumberOfRAMResets;
        public int numebrOfRAMResets;
        public int maxNumberOfPTUChanges;
        public int numberOfPTUChanges;
        public int maxNumberOfCurrencyChanges;
        public int numberOfCurrencyChanges;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string dateOfFiscalisation;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string dateOfClosingFiscalMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string currentCurrencyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string lastDailyReportDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string lastFMRecordDate;
    }

    /// <summary>
    /// Shares no leading fields with DeviceFMInfoVersion2; its ten ints come first and the
    /// 30-character registrationNumber buffer comes last.
    /// </summary>
    public struct DeviceFMInfoVersion3
    {
        public int numberOfGeneralEvents;
        public int maxNumberOfGeneralEvents;
        public int numberOfFiscalDocs;
        public int maxNumberOfFiscalDocs;
        public int numberOfPublicKeyChanges;
        public int numberOfDiscountRatesChanges;
        public int numberOfDiscountGroupsChanges;
        public int numberOfServicesInspection;
        public int eventsDataSize;
        public int maxEventsDataSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string registrationNumber;
    }

    /// <summary>
    /// All nine fields are ints, so the record is 36 bytes whatever character set is used.
    /// </summary>
    public struct DeviceFMInfoVersion4
    {
        public int numberOfRecords;
        public int maxNumberOfRecords;
        public int numberOfDiscountRatesChanges;
        public int numberOfDiscountGroupsChanges;
        public int numberOfServicesInspection;
        public int maxNumberOfServicesInspection;
        public int dataSize;
        public int maxDataSize;
        public int producerOptions;
    }

    /// <summary>
    /// Strings come before ints here; with one-byte characters the five buffers take 460 bytes
    /// before numberOfDisplays.
    /// </summary>
    public struct DeviceGeneralInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string deviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string programVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string printingModuleVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string systemName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string systemVersion;
        public int numberOfDisplays;
        public int printWidth;
        public int electronicCopy;
        public int fiscalMemorySize;
    }

    /// <summary>
    /// Seven consecutive ints, 28 bytes, with each date and time component stored separately rather
    /// than as a single packed value.
    /// </summary>
    public struct DeviceTIME
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;
        public int constValue;
    }

    public struct DiscountOrMarkupToPTU
    {
        /// <summary>
        /// Members carry explicit values 2 and 4; discountType below is declared int rather than
        /// this enum, so assigning a member needs a cast, e.g. (int)markupToPTUAmount gives 4.
        /// </summary>
        public enum DiscountTypeEnum
        {
            discountToPTUAmount = 2,
            markupToPTUAmount = 4
        }
        public int PTUNumber;
        public int discountType;
        public int discountNumber;
        /// <summary>
        /// After three ints end at offset 12, default packing pads to offset 16 so the 64-bit sales
        /// field is aligned.
        /// </summary>
        public long sales;
        public long discount;
        /// <summary>
        /// A 21-character buffer holds at most 20 characters plus the null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string discountDescription;
    }

    public struct DiscountOrMarkupToSubtotal
    {
        public int discountType;
        public int discountNumber;
        public long subtotal;
        public long discount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string discountDescription;
    }

    /// <summary>
    /// With one-byte characters, discountType (4 bytes) and discountName (21 bytes) end at offset
    /// 25, so default packing pads to 32 before the 8-byte value.
    /// </summary>
    public struct DiscountOrMarkupToTransaction
    {
        public int discountType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string discountName;
        public long value;
    }

    public struct DisplayCONTROL
    {
        /// <summary>
        /// The 500-character buffer is copied whole on every marshaling pass, whatever the length
        /// of text.
        /// </summary>
        public int action;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 500)]
        public string text;
    }

    public struct DrawerState
    {
        public int drawerState;
    }

    public struct DrvVersion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string LibName;
        public int LibVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string FullVersion;
    }

    /// <summary>
    /// The nested enums are not field types; assigning a member to one of the int fields needs a
    /// cast, e.g. (int)ModeEnum.getNextPart is 1.
    /// </summary>
    public struct EDocument
    {
        public enum ModeEnum
        {
            normal = 0,
            getNextPart = 1,
            getProtocolHeader = 2
        }
        public enum SearchingTypeEnum
        {
            /// <summary>
            /// Members without explicit values start at 0, so searchByTypeNumber is 0, and in
            /// DataTypeEnum below xmlBasic is 0 and bmpFrame is 1.
            /// </summary>
            searchByTypeNumber
        }
        public enum DataTypeEnum
        {
            xmlBasic,
            bmpFrame
        }
        /// <summary>
        /// Values run from 0 to 6 with no gaps.
        /// </summary>
        public enum StatusEnum
        {
            noData = 0,
            sendingData = 1,
            enofData = 2,
            dataInProgress = 3,
            inavalidParameter = 4,
            invalidState = 5,
            error = 6
        }
        public int mode;
        public int searchingType;
        public int number;
        public int dataType;
        public int status;
        /// <summary>
        /// totalSize, position and size sit beside a data buffer that holds at most 262143
        /// characters after the terminating null.
        /// </summary>
        public int totalSize;
        public int position;
        public int size;
        /// <summary>
        /// With one-byte characters this inline buffer makes each marshaled copy of the struct over
        /// 256 KiB, and that cost applies even when size is small.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 262144)]
        public string data;
    }

    public struct EDocumentBaseInfo
    {
        /// <summary>
        /// Each nested enum in this struct has one member with implicit value 0.
        /// </summary>
        public enum ModeEnum
        {
            configurationParameters
        }
        public enum ProtocolEnum
        {
            lorrerio
        }
        public enum StatusEnum
        {
            noData
        }
        public int mode;
        public int protocol;
        public int status;
        public int count;
        public int JPKID;
    }

    public struct EDocumentCert
    {
        public enum CertTypeEnum
        {
            setKey
        }
        public int certType;
        public int totalDataSize;
        public int dataOffset;
        /// <summary>
        /// The buffer carries at most 2047 characters per instance; totalDataSize and dataOffset
        /// are the only fields beside certType and data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string data;
    }

    public struct EDocumentVisualization
    {
        public int strategy;
        public int compression;
        public int filter;
    }

    public struct ENQStatus
    {
        public int printerMode;
        public int lastCommandOK;
        public int transactionMode;
        public int lastTransactionOK;
    }

    public struct EReceipt
    {
        public enum TypeEnum
        {
            receiptData
        }
        public enum FlagProtocol
        {
            /// <summary>
            /// protocolEnable is set explicitly to 1, unlike the other single-member enums in this
            /// struct, whose members default to 0.
            /// </summary>
            protocolEnable = 1
        }
        public enum ProtocolEnum
        {
            lorrerioProtocol
        }
        public enum ModeEnum
        {
            sendDocumentOnline
        }
        /// <summary>
        /// Unlike most records here, the string buffer comes first, ahead of the five int fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
        public string data;
        public int type;
        public int isProtocol;
        public int isMode;
        public int protocol;
        public int mode;
    }

    /// <summary>
    /// Declared at namespace level rather than nested in a struct, with its only member set to 1.
    /// </summary>
    public enum EReceiptDocumentFlags
    {
        daySummarySalesReceipt = 1
    }

    public struct EReceiptCfg
    {
        /// <summary>
        /// Explicit values 2 and 3; typeK is a plain int, so (int)typeKSettingsDocumentTypesAllowed
        /// gives 3.
        /// </summary>
        public enum TypeKEnum
        {
            typeKTransmissionParametersEx = 2,
            typeKSettingsDocumentTypesAllowed = 3
        }
        public int typeK;
        /// <summary>
        /// Holds at most 200 characters; key below holds at most 64.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        public string addres;
        public int encryption;
        public int format;
        public int protocol;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string key;
        public int mode;
        public int timeout;
        public int messageTimeout;
        public int checkConnection;
        public int documentTypesAllowed;
        public int changeAddressFromMenu;
        public int changeAddressByPacket;
        public int autoId;
        public int allowToCreateEReceipt;
        public int allowToSendEReceipt;
    }

    public struct EndInvoice
    {
        public int action;
        public int discount;
        public int numberOfLinesFooter;
        public int wordPaid;
        public int receiverSettings;
        public int discountType;
        public int senderSettings;
        /// <summary>
        /// code keeps at most 8 characters, each footer line at most 60, and receiverName and
        /// senderName at most 40 each.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string line3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string paid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string receiverName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string senderName;
        /// <summary>
        /// payment and total are 64-bit, while discountValue after them is a 32-bit int, unlike
        /// EndReceipt, where discountValue is long.
        /// </summary>
        public long payment;
        public long total;
        public int discountValue;
    }

    public struct EndReceipt
    {
        public int action;
        public int discount;
        public int numberOfLines;
        public int discountType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashierName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line3;
        /// <summary>
        /// Three 64-bit amounts close the record, and the four line buffers before them decide
        /// their offsets.
        /// </summary>
        public long value;
        public long total;
        public long discountValue;
    }

    /// <summary>
    /// The int flags from fCash to fRest come first. sum, discount, cash, card, cheque and bon
    /// follow as 64-bit amounts, and containerIn, containerOut and rest come only after the text
    /// buffers, so native offsets depend on keeping this exact interleaving.
    /// </summary>
    public struct EndReceiptWithPaymentMethods1
    {
        public int DiscountType;
        public int fCash;
        public int fCard;
        public int fCheque;
        public int fBon;
        public int fContainerIn;
        public int fContainerOut;
        public int fRest;
        public long sum;
        public long discount;
        public long cash;
        public long card;
        public long cheque;
        public long bon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string line5;
        /// <summary>
        /// Each payment name holds at most 16 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string chequeName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string bonName;
        public long containerIn;
        public long containerOut;
        public long rest;
        /// <summary>
        /// Holds at most 32 characters, the same capacity as cashierName in EndReceipt.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string casheirName;
    }
}
