/*
 * Declares value-type structures that the .NET interop marshaler converts to and from native
 * memory for fiscal-driver calls. None of them has methods. Every int and long is copied as-is,
 * and every string is marshaled through MarshalAs ByValTStr as a fixed-size character buffer
 * stored inside the struct, with the terminating null counted in SizeConst. No StructLayout
 * attribute is given, so C# applies sequential layout with the default Ansi character set, one
 * byte per character. Field order, field types and each SizeConst therefore fix the native byte
 * layout. Because these are structs, a native callee can only fill one the caller sees if it is
 * passed by ref or out, since a by-value argument is a copy.
 */
namespace Lorrerio.NFPDrv
{
	// Sprzedaż ze wskazaniem form płatności, 
	// Rozszerzona scruktura wynikowa z funkcji NfSaleWithPaymentMethods
	public struct EndReceiptWithPaymentMethods2
	{
		// numberOfLines - Ilość niezsumowanych pozycji w bieżącym paragonie
		public int numberOfLines;
		// end – koniec transakcji, 1 gdy wystąpiło zamknięcie paragonu
		public int end;
		// summary – informacja o wystąpieniu sumy paragonu, 1 gdy wystąpiła
		public int summary;
		// DSPSign – wskaźnik informujący o tym, czy suma paragonu zawiera pozycje DSP
		public int DSPSign;
		// discountType – wskaźnik informujący o tym, czy suma paragonu zawiera pozycje upustu
		public int discountType;
		// bailInCount- informacja o ilości wykonanych operacji zostawienia zapłaty w bieżącym paragonie
		public int bailInCount;
		// bailOutCount – informacja o ilości wykonanych operacji wyjęcia zapłaty w bieżącym paragonie
		public int bailOutCount;
		// fSystemNumber – wskaźnik informujący o tym, czy funkcyjny numer systemowy został wyzerowany (||++/||--)
		public int fSystemNumber;
		// paymentMethodsCount – ilość zakupów ze zdefiniowanymi formami płatności
		public int paymentMethodsCount;
		// fRest – informacja o generowaniu reszty przez kasę ECR
		public int fRest;
		// fPayment – informacja o generowaniu płatności przez kasę ECR
		public int fPayment;

		/// <summary>
		/// The sixteen paymentMethodType fields share numeric suffixes 1 to 16 with the
		/// paymentMethodName and paymentMethod fields further down. They are separate named fields
		/// rather than an array, so code reaches each slot by name. Adding or removing a slot would
		/// shift every later field's native offset.
		/// </summary>
		public int paymentMethodType1;
		/// <summary>
		/// Slots 2 to 16 follow slot 1 directly, each a 4-byte int, so the sixteen together take 64
		/// bytes.
		/// </summary>
		public int paymentMethodType2;
		public int paymentMethodType3;
		public int paymentMethodType4;
		public int paymentMethodType5;
		public int paymentMethodType6;
		public int paymentMethodType7;
		public int paymentMethodType8;
		public int paymentMethodType9;
		public int paymentMethodType10;
		public int paymentMethodType11;
		public int paymentMethodType12;
		public int paymentMethodType13;
		public int paymentMethodType14;
		public int paymentMethodType15;
		/// <summary>
		/// With the 11 flag and count ints above, the struct opens with 27 ints, or 108 bytes,
		/// before its first string buffer.
		/// </summary>
		public int paymentMethodType16;

		/// <summary>
		/// SizeConst 9 leaves room for 8 characters plus the null. A longer string placed here is
		/// cut to 8 characters when marshaled to native memory.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 9)]
		public string tillNumber;

		/// <summary>
		/// The cashier buffer holds at most 32 characters, with the 33rd byte kept for the
		/// terminator.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 33)]
		public string cashier;
		
		/// <summary>
		/// This 513-byte buffer holds at most 512 characters. systemNumberLong at the end of the
		/// struct has the same size but a different position, so the two are distinct fields, not
		/// one value split in two.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 513)]
		public string systemNumber;

		// Nagłówek
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 41)]
		public string line1;

		/// <summary>
		/// line1, line2 and line3 each reserve 41 bytes, or 40 visible characters plus the null,
		/// 123 bytes in all. Text longer than 40 characters is cut rather than wrapped onto the
		/// next line.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 41)]
		public string line2;

		/// <summary>
		/// Every buffer is reserved in full even when empty, so an empty line3 still occupies all
		/// 41 bytes in the native layout.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 41)]
		public string line3;

		/// <summary>
		/// Each payment method name holds up to 24 characters. The sixteen name slots together
		/// reserve 16 × 25 = 400 bytes.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName1;

		/// <summary>
		/// Names are matched to types and values only by their shared suffix. Nothing in this
		/// struct links them otherwise.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName2;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName3;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName4;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName5;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName6;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName7;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName8;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName9;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName10;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName11;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName12;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName13;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName14;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName15;

		/// <summary>
		/// Last of the name slots. The bail-in text fields start immediately after this one with no
		/// other field between them.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 25)]
		public string paymentMethodName16;

		// Informacje o operacjach zostawienia zapłaty lub wyjęcia zapłaty
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber1;

		/// <summary>
		/// The thirty-two bailInNumber slots each reserve 4 bytes, so each holds a number of at
		/// most 3 characters. Together they take 32 × 4 = 128 bytes.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber2;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber3;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber4;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber5;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber6;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber7;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber8;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber9;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber10;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber11;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber12;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber13;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber14;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber15;

		/// <summary>
		/// Slot count here is 32, twice the sixteen payment method slots, and it is fixed by the
		/// field list alone.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber16;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber17;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber18;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber19;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber20;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber21;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber22;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber23;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber24;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber25;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber26;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber27;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber28;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber29;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber30;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber31;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailInNumber32;

		/// <summary>
		/// Each bailInAmount holds text of up to 15 characters, and the 32 slots take 512 bytes.
		/// The long bailIn fields further down are separate numeric fields, and nothing in this
		/// struct converts between the text and the numbers.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount1;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount2;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount3;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount4;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount5;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount6;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount7;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount8;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount9;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount10;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount11;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount12;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount13;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount14;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount15;

		/// <summary>
		/// The amount buffers reserve their full 16 bytes each, whatever the length of the text
		/// they carry.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount16;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount17;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount18;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount19;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount20;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount21;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount22;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount23;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount24;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount25;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount26;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount27;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount28;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount29;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount30;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount31;

		/// <summary>
		/// Last of the bail-in amount text slots. Bail-out fields repeat the same two-group pattern
		/// right after it.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailInAmount32;

		/// <summary>
		/// The bail-out numbers mirror the bail-in numbers: 32 slots of 4 bytes, each holding up to
		/// 3 characters, 128 bytes in total.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber1;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber2;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber3;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber4;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber5;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber6;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber7;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber8;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber9;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber10;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber11;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber12;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber13;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber14;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber15;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber16;

		/// <summary>
		/// Each slot keeps its own position in the native layout, so bailOutNumber17 always sits 64
		/// bytes after bailOutNumber1.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber17;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber18;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber19;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber20;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber21;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber22;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber23;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber24;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber25;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber26;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber27;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber28;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber29;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber30;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber31;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 4)]
		public string bailOutNumber32;

		/// <summary>
		/// The bail-out amounts mirror the bail-in amounts: 32 text slots of up to 15 characters,
		/// 512 bytes in total. The string buffers end here.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount1;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount2;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount3;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount4;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount5;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount6;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount7;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount8;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount9;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount10;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount11;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount12;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount13;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount14;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount15;

		/// <summary>
		/// Like the other ByValTStr fields, a null string here is marshaled as an empty buffer of
		/// the same fixed size.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount16;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount17;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount18;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount19;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount20;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount21;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount22;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount23;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount24;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount25;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount26;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount27;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount28;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount29;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount30;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount31;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
		public string bailOutAmount32;

		// Wartosci
		public long total;

		/// <summary>
		/// With default packing, 8-byte fields are aligned to 8. The 27 ints take 108 bytes and the
		/// string buffers before total take 2358 bytes, ending at offset 2466. The marshaler
		/// therefore adds 6 padding bytes, total starts at 2472, and DSP follows at 2480.
		/// </summary>
		public long DSP;

		/// <summary>
		/// discount and payment continue the run of 8-byte signed values, each directly after the
		/// previous one with no further padding.
		/// </summary>
		public long discount;

		/// <summary>
		/// These value fields are plain integers. Any scaling between them and the text amounts
		/// above is not expressed in this struct.
		/// </summary>
		public long payment;

		/// <summary>
		/// paymentMethod1 to paymentMethod16 are the numeric slots matching the sixteen type and
		/// name slots by suffix.
		/// </summary>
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
		/// rest sits between the payment method values and the bail-in values. Moving it would
		/// shift the offsets of all 64 bail fields after it.
		/// </summary>
		public long rest;

		/// <summary>
		/// bailIn1 to bailIn32 are numeric slots matching by suffix the bailInNumber and
		/// bailInAmount text slots above.
		/// </summary>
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

		/// <summary>
		/// Numeric slots, unlike the text slots, can hold negative values, because long is signed.
		/// </summary>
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
		/// bailOut1 to bailOut32 repeat the bail-in numeric group for the bail-out side.
		/// </summary>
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

		/// <summary>
		/// Each long occupies exactly 8 bytes, so bailOut17 lies 128 bytes after bailOut1.
		/// </summary>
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

		/// <summary>
		/// The struct has 85 longs in all: total, DSP, discount, payment, 16 payment method values,
		/// rest, 32 bail-in and 32 bail-out values. They take 680 bytes, ending at offset 2472 +
		/// 680 = 3152.
		/// </summary>
		public long bailOut32;

		/// <summary>
		/// This last buffer runs from offset 3152 to 3665. The whole struct is then rounded up to a
		/// multiple of 8, giving a native size of 3672 bytes. Adding a field anywhere above changes
		/// this size.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 513)]
		public string systemNumberLong;
	}

	// Stan wydruku w kasie
	public struct EreceiptStatus
	{
		// 1= w kasie jest wydruk do pobrania
		public int status;

		// nr kolejny wydruku
		public int printoutNumber;
	}

	/// <summary>
	/// Pairs a mode value with two short identifiers: errorID holds up to 4 characters and packetID
	/// up to 9, each with its null terminator counted in SizeConst.
	/// </summary>
	public struct ErrorsControl
	{
		/// <summary>
		/// The mode field is a plain int, not ModeEnum, so the enum does not appear in the native
		/// layout. A caller writes (int)ErrorsControl.ModeEnum.setAllErrors, which stores 1.
		/// </summary>
		public enum ModeEnum
		{
			/// <summary>
			/// setAllErrors is the only value the enum names. Any other int stored in mode has no
			/// name in this code.
			/// </summary>
			setAllErrors = 1
		}
		// Tryb pracy metód przesłanych przez kasę                                                     
		public int mode;  
		
		// Identyfikator błędu.                                                                        
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 5)] 
		public string errorID;
		
		// Identyfikator pakietu.        
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)] 
		public string packetID;
	}

	/// <summary>
	/// Carries date and time parts as short strings, textual and numeric range bounds, and a mode,
	/// all in one fixed-layout block. The strings come first, then the three ints.
	/// </summary>
	public struct FMRead
	{
		/// <summary>
		/// SizeConst 3 leaves room for two characters plus the null. A four-character value would
		/// be cut to its first two characters when marshaled.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string year;

		/// <summary>
		/// month, day, hour, minute and second share the same 3-byte limit, so each holds at most
		/// two characters.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string month;

		/// <summary>
		/// The six date and time buffers together take 18 bytes, followed directly by nr.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string day;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string hour;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string minute;

		/// <summary>
		/// second is the last 3-byte field. Its buffer ends at offset 18 within the struct.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 3)] 
		public string second;

		/// <summary>
		/// nr holds up to 14 characters. The marshaler writes the terminating null itself, so the
		/// caller's string needs no explicit trailing null.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 15)] 
		public string nr;  // should be with trailing NULL
		
		/// <summary>
		/// startDate and endDate each hold up to 19 characters plus the null. They occupy offsets
		/// 33 to 52 and 53 to 72.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)] 
		public string startDate;  // should be with trailing NULL
		
		/// <summary>
		/// endDate ends at offset 73. The int fields after it are aligned up to offset 76, so the
		/// marshaler inserts 3 padding bytes.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)] 
		public string endDate;  // should be with trailing NULL
		
		/// <summary>
		/// startNumber and endNumber are numeric bounds kept separate from the textual startDate
		/// and endDate bounds.
		/// </summary>
		public int startNumber;
		/// <summary>
		/// endNumber follows startNumber at the next 4-byte offset. Nothing here checks that it is
		/// not smaller than startNumber.
		/// </summary>
		public int endNumber;
		/// <summary>
		/// mode is a plain int with no enum declared for it, so its allowed values are not named in
		/// this code.
		/// </summary>
		public int mode;
	}

    /// <summary>
    /// Layout traced with default packing: recordNumber at offset 0, recordID at 8, fullDataSize at
    /// 12, and data from 16 to 40976. Since 40976 is a multiple of 8, the struct's native size is
    /// 40976 bytes.
    /// </summary>
    public struct FMReadRecord
    {
        /// <summary>
        /// recordNumber is the only 8-byte field, so it sets the struct's 8-byte alignment.
        /// </summary>
        public long recordNumber;
        /// <summary>
        /// recordID and fullDataSize are two 4-byte ints that fill offsets 8 to 15 exactly, so data
        /// needs no padding before it.
        /// </summary>
        public int recordID;
        /// <summary>
        /// fullDataSize is a separate int. Nothing in this struct uses it to size or trim the data
        /// buffer, which is always reserved at its full length.
        /// </summary>
        public int fullDataSize;

        /// <summary>
        /// data holds at most 40959 characters plus the null. Being ByValTStr, it is read back only
        /// up to the first null byte in the buffer, so anything stored after that byte does not
        /// appear in the resulting string.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 40960)]
        public string data;
    }
}
