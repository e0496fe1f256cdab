/*
 * Declares plain structs that only mirror native memory blocks for interop marshaling; none has
 * methods. Without a StructLayout attribute, C# structs get sequential layout, so fields sit in
 * declared order with default alignment padding, and ByValTStr strings marshal as inline,
 * null-terminated single-byte ANSI character arrays whose SizeConst includes the terminator. Each
 * field's order, C# type width (int is always 32 bits, long always 64) and SizeConst together fix
 * the byte offsets the native side reads or fills. Reordering, retyping or resizing any field
 * shifts every later offset. Similar fields such as cashier and cashNumber have different sizes in
 * different structs, so check each struct's own limits.
 */
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    /// <summary>
    /// Both fields are character arrays, so the block is 9 + 33 = 42 bytes with no padding.
    /// tillNumber keeps at most 8 characters and cashier at most 32; the marshaler truncates longer
    /// text so the terminator still fits.
    /// </summary>
    public struct AbortTransaction
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string tillNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
    }

    /// <summary>
    /// Traced layout under default packing: amount at 0, conteinerNumber at 8, 4 padding bytes,
    /// quantity at 16, qtty at 24 to 34. The total 35 is then rounded up to a multiple of 8, giving
    /// 40 bytes.
    /// </summary>
    public struct BailIn
    {
        public long amount;
        /// <summary>
        /// This int sits between two longs, so 4 padding bytes follow it to put quantity on an
        /// 8-byte boundary. Adding another int right after it would fill that gap without changing
        /// the struct's size.
        /// </summary>
        public int conteinerNumber;
        public long quantity;
        /// <summary>
        /// qtty holds at most 10 characters of text next to the numeric quantity; nothing in the
        /// struct keeps the two consistent.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
    }

    /// <summary>
    /// Traced layout: bailType at 0, number at 4, quantity at 8, qtty at 16 to 26, 5 padding bytes,
    /// price at 32, value at 40, for 48 bytes in total. Because the two ints come first, no padding
    /// is needed before quantity.
    /// </summary>
    public struct BailInReceiptLine
    {
        public int bailType;
        public int number;
        public long quantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
        public long price;
        public long value;
    }

    /// <summary>
    /// Same field sequence and sizes as BailIn, hence the same 40-byte layout. It is still a
    /// distinct type, so a BailIn value can't be passed here without copying its fields across.
    /// </summary>
    public struct BailInStorno
    {
        public long amount;
        public int conteinerNumber;
        public long quantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
    }

    /// <summary>
    /// Shares BailIn's field sequence and its 40-byte layout.
    /// </summary>
    public struct BailOut
    {
        public long amount;
        public int conteinerNumber;
        public long quantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
    }

    /// <summary>
    /// Shares BailIn's field sequence and its 40-byte layout.
    /// </summary>
    public struct BailOutStorno
    {
        public long amount;
        public int conteinerNumber;
        public long quantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string qtty;
    }

    /// <summary>
    /// A single 17-byte array, so id keeps at most 16 characters.
    /// </summary>
    public struct BuyerID
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string id;
    }

    /// <summary>
    /// Six consecutive ints give 24 bytes with no padding, each field at a multiple of 4.
    /// </summary>
    public struct CacheInfo
    {
        public int fullByteSize;
        public int fullPrintoutLinesSize;
        public int criticalByteSize;
        public int criticalPrintoutLinesSize;
        public int occupiedSize;
        public int occupiedPrintoutLinesSize;
    }

    /// <summary>
    /// Traced layout: param at 0, 4 padding bytes, cash at 8, cashNumber at 16 (10 bytes), cashier
    /// at 26 (35 bytes), ending at 61. That is rounded up to 64 bytes. These two string limits are
    /// 9 and 34 characters, larger than the 8 and 32 used by most other structs here.
    /// </summary>
    public struct CashInOut
    {
        public int param;
        public long cash;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public string cashier;
    }

    /// <summary>
    /// A lone int, marshaled as 4 bytes.
    /// </summary>
    public struct CashInfo
    {
        public int mode;
    }

    /// <summary>
    /// Same 9- and 33-byte arrays as AbortTransaction, 42 bytes in all.
    /// </summary>
    public struct CashState
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
    }

    /// <summary>
    /// The nested enum is a type member, not an instance field, so it adds nothing to the marshaled
    /// layout. Here cashier comes before cashNumber, the reverse of CashState, so the two can't be
    /// copied into each other byte for byte.
    /// </summary>
    public struct Cashier
    {
        /// <summary>
        /// presenceOn is the only named value and is pinned to 1, so (int)ActionEnum.presenceOn
        /// stores 1 in action; action is a plain int, so other values can be stored in it without
        /// error.
        /// </summary>
        public enum ActionEnum
        {
            presenceOn = 1
        }
        public int action;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
    }

    /// <summary>
    /// The strings take 33 + 9 = 42 bytes. state then aligns to offset 44, giving 48 bytes.
    /// </summary>
    public struct CashierStatus
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashierName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
        public int state;
    }

    /// <summary>
    /// Counts and amounts come in fixed parallel series rather than arrays: 8 card names with
    /// card1..card8, and 4 each of cheque and bon names with their amounts. Adding a slot means
    /// inserting both a name and an amount field, and shifts everything after them.
    /// </summary>
    public struct ChangeReport
    {
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string change;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string cardName8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string chequeName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string chequeName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string chequeName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string chequeName4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string bonName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string bonName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string bonName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string bonName4;
        /// <summary>
        /// begin and end are 16-byte arrays, so each keeps up to 15 characters of text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string begin;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string end;
        /// <summary>
        /// The int and the strings end at byte 359, so 1 padding byte puts income at offset 360 for
        /// 8-byte alignment.
        /// </summary>
        public long income;
        public long cash;
        public long card1;
        public long card2;
        public long card3;
        public long card4;
        public long card5;
        public long card6;
        public long card7;
        public long card8;
        public long cheque1;
        public long cheque2;
        public long cheque3;
        public long cheque4;
        public long bon1;
        public long bon2;
        public long bon3;
        public long bon4;
        public long cashIn;
        public long containersIn;
        public long cashOut;
        public long containersOut;
        public long cashState;
        /// <summary>
        /// The three counts travel as text of at most 5 characters each, so a count needing more
        /// digits is cut off by the marshaler.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string receiptQuantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string abortQuantity;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string stornoQuantity;
    }

    /// <summary>
    /// Slot capacities are fixed at 16 payment methods, 32 bail-in entries and 32 bail-out entries,
    /// each series spelled out field by field. The struct keeps four lead count fields but does
    /// nothing to check them against these capacities.
    /// </summary>
    public struct ChangeReport2
    {
        /// <summary>
        /// Values are numbered implicitly from 0: payment 0, cheque 1, bon 2, clearing 3, credit 4.
        /// A zero-initialised paymentTypeN therefore reads back as payment; for example, a
        /// paymentType3 of 2 casts to bon.
        /// </summary>
        public enum PaymentTypeEnum
        {
            payment,
            cheque,
            bon,
            clearing,
            credit
        }
        public int bailInCount;
        public int bailOutCount;
        public int paymentMethodsCount;
        public int fCash;
        /// <summary>
        /// These are plain ints, so a PaymentTypeEnum value must be cast in and out; no bound
        /// limits them to 0..4.
        /// </summary>
        public int paymentType1;
        public int paymentType2;
        public int paymentType3;
        public int paymentType4;
        public int paymentType5;
        public int paymentType6;
        public int paymentType7;
        public int paymentType8;
        public int paymentType9;
        public int paymentType10;
        public int paymentType11;
        public int paymentType12;
        public int paymentType13;
        public int paymentType14;
        public int paymentType15;
        public int paymentType16;
        /// <summary>
        /// The 20 leading ints take exactly 80 bytes, so the strings start at offset 80 with no
        /// padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string change;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string tillNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string begin;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string end;
        /// <summary>
        /// Each payment method name holds up to 16 characters, one per paymentMethodN amount with
        /// the same suffix.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName9;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName10;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName11;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName12;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName13;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName14;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName15;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string paymentMethodName16;
        /// <summary>
        /// Each bail-in name holds up to 24 characters in its 25-byte array. With 64 such names the
        /// bail name block alone is 1600 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName9;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName10;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName11;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName12;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName13;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName14;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName15;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName16;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName17;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName18;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName19;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName20;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName21;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName22;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName23;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName24;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName25;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName26;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName27;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName28;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName29;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName30;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName31;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailInName32;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName9;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName10;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName11;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName12;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName13;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName14;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName15;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName16;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName17;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName18;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName19;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName20;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName21;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName22;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName23;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName24;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName25;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName26;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName27;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName28;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName29;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName30;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName31;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
        public string bailOutName32;
        /// <summary>
        /// The strings total 83 + 272 + 1600 = 1955 bytes and end at 2035, so 5 padding bytes put
        /// income at 2040.
        /// </summary>
        public long income;
        public long cash;
        public long payment;
        public long outcome;
        public long payout;
        public long paymentMethod1;
        public long paymentMethod2;
        public long paymentMethod3;
        public long paymentMethod4;
        public long paymentMethod5;
        public long paymentMethod6;
        public long paymentMethod7;
        public long paymentMethod8;
        public long paymentMethod9;
        public long paymentMethod10;
        public long paymentMethod11;
        public long paymentMethod12;
        public long paymentMethod13;
        public long paymentMethod14;
        public long paymentMethod15;
        public long paymentMethod16;
        /// <summary>
        /// bailInSum is stored as its own field beside bailIn1..bailIn32; the struct does not
        /// derive it from them.
        /// </summary>
        public long bailInSum;
        public long bailIn1;
        public long bailIn2;
        public long bailIn3;
        public long bailIn4;
        public long bailIn5;
        public long bailIn6;
        public long bailIn7;
        public long bailIn8;
        public long bailIn9;
        public long bailIn10;
        public long bailIn11;
        public long bailIn12;
        public long bailIn13;
        public long bailIn14;
        public long bailIn15;
        public long bailIn16;
        public long bailIn17;
        public long bailIn18;
        public long bailIn19;
        public long bailIn20;
        public long bailIn21;
        public long bailIn22;
        public long bailIn23;
        public long bailIn24;
        public long bailIn25;
        public long bailIn26;
        public long bailIn27;
        public long bailIn28;
        public long bailIn29;
        public long bailIn30;
        public long bailIn31;
        public long bailIn32;
        /// <summary>
        /// bailOutSum is likewise a separate stored value, not computed from bailOut1..bailOut32.
        /// </summary>
        public long bailOutSum;
        public long bailOut1;
        public long bailOut2;
        public long bailOut3;
        public long bailOut4;
        public long bailOut5;
        public long bailOut6;
        public long bailOut7;
        public long bailOut8;
        public long bailOut9;
        public long bailOut10;
        public long bailOut11;
        public long bailOut12;
        public long bailOut13;
        public long bailOut14;
        public long bailOut15;
        public long bailOut16;
        public long bailOut17;
        public long bailOut18;
        public long bailOut19;
        public long bailOut20;
        public long bailOut21;
        public long bailOut22;
        public long bailOut23;
        public long bailOut24;
        public long bailOut25;
        public long bailOut26;
        public long bailOut27;
        public long bailOut28;
        public long bailOut29;
        public long bailOut30;
        public long bailOut31;
        public long bailOut32;
        /// <summary>
        /// This is the last of 88 consecutive longs, which end at 2040 + 704 = 2744.
        /// </summary>
        public long tillStatus;
        /// <summary>
        /// The three counts are text of up to 9 characters each. They end at 2774, which is rounded
        /// up to 2776 bytes for the whole struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string receiptCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string receiptAbortCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string stornoCount;
    }

    /// <summary>
    /// infoType takes 4 bytes and portName 100, giving 104 bytes in total; portName keeps at most
    /// 99 characters.
    /// </summary>
    public struct CommunicationPort
    {
        public int infoType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string portName;
    }

    /// <summary>
    /// value can carry up to 256 characters. The total of 261 bytes rounds up to 264 because the
    /// int key gives the struct 4-byte alignment.
    /// </summary>
    public struct ConfigParam
    {
        public int key;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string value;
    }

    /// <summary>
    /// Date and time parts travel as 3-byte strings, each keeping two characters, unlike DateTIME's
    /// ints. currencyName keeps 3 characters and exchangeRate 13 characters of text. The 36 bytes
    /// of strings leave printoutMode aligned at 36, for 40 bytes in total.
    /// </summary>
    public struct CurrencyChange
    {
        /// <summary>
        /// Only doNotPrint is named, as 1. A zero-initialised printoutMode holds 0, which has no
        /// name here.
        /// </summary>
        public enum PrintoutMode
        {
            doNotPrint = 1
        }
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string year;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string month;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string day;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string hour;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string minute;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string second;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string currencyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string exchangeRate;
        public int printoutMode;
    }

    /// <summary>
    /// Sixteen ints make 64 bytes. Each status item is a 4-byte int rather than a bool, so the
    /// native side reads and writes full 32-bit values.
    /// </summary>
    public struct DLE2Status
    {
        public int lastError;
        public int lastPrintoutNr;
        public int lastReceiptNr;
        public int noPossibilityToProcessOrders;
        public int printerDuringDailyReport;
        public int syncVerificationOfTheCopyE;
        public int printerWaitsForInteractionWithTheUser;
        public int printerInMenu;
        public int paperOut;
        public int printMechanismError;
        public int openPrinterCover;
        public int lastCommandError;
        public int transactionMode;
        public int additionalLinesInReceiptMode;
        public int duringPrinting;
        public int endingPaper;
    }

    /// <summary>
    /// Four ints make 16 bytes with no padding.
    /// </summary>
    public struct DLEStatus
    {
        public int isOnline;
        public int isPaperOut;
        public int isPrinterErr;
        public int isComm;
    }

    /// <summary>
    /// Only character arrays, 3 + 3 + 3 + 9 + 33 = 51 bytes, with no alignment padding. Each date
    /// part keeps two characters.
    /// </summary>
    public struct DailyReport
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string year;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string month;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string day;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
    }

    /// <summary>
    /// PTU is a 2-byte array and so holds exactly one character plus its terminator. Traced size: 4
    /// + 41 + 2 + 33 + 9 = 89 bytes, rounded to 92 for the int's alignment.
    /// </summary>
    public struct DatabaseControl
    {
        public int action;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string PTU;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string cashier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string cashNumber;
    }

    /// <summary>
    /// Six ints fill 24 bytes, then cashNumber (10 bytes) and cashier (40 bytes) end at 74, rounded
    /// to 76. Its cashier limit of 39 characters is the largest of these structs.
    /// </summary>
    public struct DateTIME
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string cashNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string cashier;
    }

    /// <summary>
    /// Four 20-byte arrays, 80 bytes in all. Each reading travels as text of at most 19 characters,
    /// not as a number.
    /// </summary>
    public struct DetailedAboutPower
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string powerSupplyConnected;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string powerSupplyVoltage;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string accumulatorVoltage;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string batteryVlotage;
    }
}
