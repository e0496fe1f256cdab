/*
 * Holds a complete receipt as one struct whose fields marshal in declaration order. It has
 * fixed-size inline arrays: 200 items, 200 non-fiscal printout lines, 100 bail-ins, 100 bail-outs,
 * 2 transaction discounts and 7 PTU discounts. The count fields are separate from these fixed
 * array lengths.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    public struct ReceiptComplete
    {
        public Int32 fEnd;
        public Int32 bailInCount;
        public Int32 bailOutCount;
        public Int32 itemCount;
        public Int32 nonFicalPrintoutCount;
        public Int32 discountSubtotalPos;
        public StartReceipt startReceipt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Item[] item;
        public EndReceipt endReceipt;
        public EndReceiptWithPaymentMethods1 endReceipt1;
        public EndReceiptWithPaymentMethods2 endReceipt2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public NonFiscalPrintout[] nonFiscalPrintout;
        public PrintEnd printEnd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public BailIn[] bailIn;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public BailOut[] bailOut;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public DiscountOrMarkupToTransaction[] discountOrMarkupToTransaction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public DiscountOrMarkupToPTU[] discountOrMarkupToPTU;
        public DiscountOrMarkupToSubtotal discountOrMarkupToSubtotal;
        public Payment payment;
        public EReceipt eReceipt;

        public void setting()
        {
            // Allocates only the six arrays, each at its SizeConst length, so managed sizes match
            // the inline slots. Calling this on a copy of the struct leaves the original's arrays
            // null.
            item = new Item[200];
            nonFiscalPrintout = new NonFiscalPrintout[200];
            bailIn = new BailIn[100];
            bailOut = new BailOut[100];
            discountOrMarkupToTransaction = new DiscountOrMarkupToTransaction[2];
            discountOrMarkupToPTU = new DiscountOrMarkupToPTU[7];
        }
    }
}
