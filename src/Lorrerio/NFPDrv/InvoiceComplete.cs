/*
 * Holds a whole invoice as one sequentially laid-out struct, with 200 item slots inline.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    public struct InvoiceComplete
    {
        public Int32 fInvoiceOptions;
        public Int32 itemCount;
        public StartInvoice startInvoice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Item[] item;
        public EndInvoice endInvoice;
        public EndReceipt endInvoiceWOpt;
        public InvoiceOptions invoiceOptions;

        public void setting()
        {
            // Sizes the array to exactly SizeConst; when called on a struct copy, only that copy
            // changes.
            item = new Item[200];
        }
    }
}
