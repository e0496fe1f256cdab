/*
 * Exposes the native fiscal-printer driver in Api as instance methods that turn managed arguments
 * into unmanaged memory, make one or more driver calls and return a status code. Most operations
 * go through Api.ndrv_ioctrl with an Api.ID command, a pointer to a marshaled struct, that
 * struct's unmanaged size and either a caller flag or 0. Strings for logging and the plain open
 * calls are passed as ANSI copies instead. Query methods first send a request whose status is
 * ignored, then a read whose status decides between copying the reply into the ref argument and
 * returning -1. The class has no fields, so all state between calls sits on the driver side.
 */
using System;
using System.Runtime.InteropServices;
using Lorrerio.NFPDrv;

namespace NFPDrv
{
    /// <summary>
    /// Holds no fields, so every instance drives the same static Api entry points. Each method
    /// allocates and frees its own unmanaged blocks, so no memory is shared between calls.
    /// </summary>
    public class ApiWrapper
    {
        public int init()
        {
            // The constant 1 is forwarded as is, and the driver's status comes back unmapped,
            // unlike close and logMsg, which fold every failure into 1.
            return Api.ndrv_init(1);
        }

        public int enableLog(string dir)
        {
            // The driver takes a raw char pointer, so the managed string is copied into a
            // null-terminated ANSI block that this method owns.
            IntPtr path = Marshal.StringToHGlobalAnsi(dir);
            int result = Api.ndrv_enable_log(path);
            // Freed as soon as the call returns, so the pointer is only valid for the duration of
            // ndrv_enable_log and the driver cannot keep it for later use.
            Marshal.FreeHGlobal(path);
            return result;
        }

        public int disableLog()
        {
            return Api.ndrv_disable_log();
        }

        public int openSerialPort(SerialPortParameters param)
        {
            // Only com_name, BaudRate and Thread are read from param here. Any other
            // SerialPortParameters fields are ignored, whereas openSerialPortEx sends the whole
            // struct.
            IntPtr name = Marshal.StringToHGlobalAnsi(param.com_name);
            int result = Api.ndrv_open_serial(name, param.BaudRate, param.Thread);
            Marshal.FreeHGlobal(name);
            return result;
        }

        public int openSerialPortEx(SerialPortParameters param)
        {
            // The whole struct is laid out in unmanaged memory according to its marshaling
            // attributes, so its field order and string layout must match what ndrv_open_serial_ex
            // reads.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            // fDeleteOld is false because the block from AllocHGlobal is new and holds no earlier
            // marshaled data whose references would need releasing.
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_open_serial_ex(data);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int openTCPIPEx(TCPIPPortParameters param)
        {
            // Same shape as openSerialPortEx: size the block with Marshal.SizeOf, copy the struct
            // in, call, free, and return the raw status.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_open_tcpip_ex(data);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int openTCPIP(TCPIPPortParameters param)
        {
            // Unlike openTCPIPEx, only host and port are used. host goes through an ANSI copy that
            // is freed once ndrv_open_tcpip returns.
            IntPtr host = Marshal.StringToHGlobalAnsi(param.host);
            int result = Api.ndrv_open_tcpip(host, param.port);
            Marshal.FreeHGlobal(host);
            return result;
        }

        public int close()
        {
            // Any nonzero driver status, negative or positive, is reported as 1. Callers therefore
            // see only 0 for success or 1 for failure and lose the driver's own code.
            if (Api.ndrv_close() != 0)
                return 1;
            return 0;
        }


        public int logMsg(string msg)
        {
            // The size passed is msg.Length, the string's character count. A null msg ends in a
            // NullReferenceException at msg.Length.
            IntPtr text = Marshal.StringToHGlobalAnsi(msg);
            int result = Api.ndrv_log_msg(text, msg.Length);
            Marshal.FreeHGlobal(text);
            // As in close, every nonzero status collapses to 1.
            if (result != 0)
                return 1;
            return 0;
        }

        /// <summary>
        /// Divides by 1000 and rounds half up on the dropped remainder. For example, 12499 gives 12
        /// with remainder 499 and stays 12, while 12500 gives 12 with remainder 500 and becomes 13.
        /// </summary>
        public long RoundedDiv1000(long price)
        {
            long res = price / 1000;
            // C# division and % truncate toward zero, so for a negative price the remainder is
            // zero or negative and never reaches 500. For example, -1700 gives -1 with remainder
            // -700 and stays -1.
            if ((price % 1000) >= 500) res++;
            return (res);
        }

        /// <summary>
        /// Same half-up rule at a scale of 100: 1249 becomes 12 (remainder 49) and 1250 becomes 13
        /// (remainder 50). Negative inputs truncate toward zero as in RoundedDiv1000.
        /// </summary>
        public long RoundedDiv100(long price)
        {
            long res = price / 100;
            if ((price % 100) >= 50) res++;
            return (res);
        }

        //--------------------Receipt------------------------------
        public int startReceipt(StartReceipt rcp, int flag)
        {
            // This is the command pattern most methods below repeat. The struct is marshaled into
            // a fresh block, then the command ID, pointer, size and the caller's flag go to
            // ndrv_ioctrl. Finally the block is freed and the driver status is returned untouched.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(rcp));
            Marshal.StructureToPtr(rcp, data, false);
            // The length is Marshal.SizeOf of the struct, which is its unmanaged size and can
            // differ from its managed size. It equals the size of the block just allocated and
            // filled.
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_START, data, Marshal.SizeOf(rcp), flag);
            // Freed before returning, so nothing from rcp stays alive on the unmanaged side once
            // the call is done.
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int startReceiptOnline(StartReceipt rcp, int flag)
        {
            // Identical to startReceipt except for the NDRV_RCP_ONLINE_START command. The
            // standard, online and offline starts all share the StartReceipt layout.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(rcp));
            Marshal.StructureToPtr(rcp, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_ONLINE_START, data, Marshal.SizeOf(rcp), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int startReceiptOffline(StartReceipt rcp, int flag)
        {
            // Offline start: only the command ID differs from startReceipt.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(rcp));
            Marshal.StructureToPtr(rcp, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_OFFLINE_START, data, Marshal.SizeOf(rcp), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addItem(Item item, int flag)
        {
            // An Item is sent under NDRV_RCP_ITEM here, and invoiceItem sends the same Item type
            // under NDRV_INV_ITEM. One struct layout therefore serves both receipts and invoices.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(item));
            Marshal.StructureToPtr(item, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_ITEM, data, Marshal.SizeOf(item), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endWithoutPaymentsMethod(EndReceipt endReceipt, int flag)
        {
            // Sends a plain EndReceipt under NDRV_RCP_END. endInvoiceWithOptions reuses this
            // EndReceipt type with an invoice command, so layout changes affect both.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(endReceipt));
            Marshal.StructureToPtr(endReceipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_END, data, Marshal.SizeOf(endReceipt), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endWithPaymentsMethod1(EndReceiptWithPaymentMethods1 endReceipt, int flag)
        {
            // The two payment-method endings take different structs, EndReceiptWithPaymentMethods1
            // and 2, under NDRV_RCP_END1 and NDRV_RCP_END2. Each ID must stay paired with its
            // struct, because the size passed comes from the struct.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(endReceipt));
            Marshal.StructureToPtr(endReceipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_END1, data, Marshal.SizeOf(endReceipt), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endReceiptWithPaymentsMethod2(EndReceiptWithPaymentMethods2 endReceipt, int flag)
        {
            // Second payment-method ending: EndReceiptWithPaymentMethods2 under NDRV_RCP_END2,
            // using the same marshal, call and free order.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(endReceipt));
            Marshal.StructureToPtr(endReceipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_END2, data, Marshal.SizeOf(endReceipt), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int abort(AbortTransaction abort, int flag)
        {
            // Sends the AbortTransaction struct under NDRV_ABORT. As with the other commands, a
            // nonzero return is the driver's own code and is passed through unchanged.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(abort));
            Marshal.StructureToPtr(abort, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_ABORT, data, Marshal.SizeOf(abort), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addDiscountToTransaction(DiscountOrMarkupToTransaction discount, int flag)
        {
            // The three discount methods differ only in struct and ID:
            // DiscountOrMarkupToTransaction under NDRV_RCP_DISCOUNT here, then
            // DiscountOrMarkupToPTU under NDRV_RCP_DISCOUNTPTU and DiscountOrMarkupToSubtotal
            // under NDRV_RCP_DISCOUNTSUB.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(discount));
            Marshal.StructureToPtr(discount, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_DISCOUNT, data, Marshal.SizeOf(discount), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addDiscountToPTU(DiscountOrMarkupToPTU discount, int flag)
        {
            // Same as the method above, with the PTU struct and ID.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(discount));
            Marshal.StructureToPtr(discount, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_DISCOUNTPTU, data, Marshal.SizeOf(discount), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addDiscountToSubtotal(DiscountOrMarkupToSubtotal discount, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(discount));
            Marshal.StructureToPtr(discount, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_DISCOUNTSUB, data, Marshal.SizeOf(discount), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addBailInReceiptLine(BailInReceiptLine bail, int flag)
        {
            // Five bail methods follow, each with its own struct and NDRV_RCP_BAIL* ID:
            // BailInReceiptLine, BailIn, BailOut, BailInStorno and BailOutStorno. The struct type
            // and ID must stay matched.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(bail));
            Marshal.StructureToPtr(bail, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BAIL, data, Marshal.SizeOf(bail), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addBailIn(BailIn bail, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(bail));
            Marshal.StructureToPtr(bail, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BAILIN, data, Marshal.SizeOf(bail), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addBailOut(BailOut bail, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(bail));
            Marshal.StructureToPtr(bail, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BAILOUT, data, Marshal.SizeOf(bail), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addBailInStorno(BailInStorno bail, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(bail));
            Marshal.StructureToPtr(bail, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BAILINST, data, Marshal.SizeOf(bail), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addBailOutStorno(BailOutStorno bail, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(bail));
            Marshal.StructureToPtr(bail, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BAILOUTST, data, Marshal.SizeOf(bail), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addPayment(Payment payment, int flag)
        {
            // A Payment goes out under NDRV_RCP_PAYMENT, and the raw status is returned.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(payment));
            Marshal.StructureToPtr(payment, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_PAYMENT, data, Marshal.SizeOf(payment), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int prepayment(Prepayment prepayment, int flag)
        {
            // NDRV_PREPAYMENT is used here, an ID without the RCP prefix, with the same marshal,
            // call and free order as the receipt commands.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(prepayment));
            Marshal.StructureToPtr(prepayment, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PREPAYMENT, data, Marshal.SizeOf(prepayment), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Invoice------------------------------
        public int startInvoice(StartInvoice start, int flag)
        {
            // The invoice methods mirror the receipt ones: three starts (standard, offline,
            // online), items, options and several endings. Each marshals its own struct and,
            // except where noted, forwards the caller's flag.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(start));
            Marshal.StructureToPtr(start, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_START, data, Marshal.SizeOf(start), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int startInvoiceOffline(StartInvoice start, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(start));
            Marshal.StructureToPtr(start, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_OFFLINE_START, data, Marshal.SizeOf(start), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int startInvoiceOnline(StartInvoice start, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(start));
            Marshal.StructureToPtr(start, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_ONLINE_START, data, Marshal.SizeOf(start), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int invoiceItem(Item item, int flag)
        {
            // Same Item layout as addItem, sent with the invoice item command.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(item));
            Marshal.StructureToPtr(item, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_ITEM, data, Marshal.SizeOf(item), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int invoiceOptions(InvoiceOptions options, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(options));
            Marshal.StructureToPtr(options, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_OPTIONS, data, Marshal.SizeOf(options), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endInvoice(EndInvoice end, int flag)
        {
            // Sends EndInvoice under NDRV_INV_END. The two methods after it end an invoice using
            // receipt-shaped structs instead.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(end));
            Marshal.StructureToPtr(end, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_END, data, Marshal.SizeOf(end), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endInvoiceWithOptions(EndReceipt endReceipt, int flag)
        {
            // Reuses EndReceipt with NDRV_INV_ENDWO, so any change to the EndReceipt layout
            // affects both endWithoutPaymentsMethod and this call.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(endReceipt));
            Marshal.StructureToPtr(endReceipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_ENDWO, data, Marshal.SizeOf(endReceipt), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endInvoiceWithOptionsPaymentMethods(EndReceiptWithPaymentMethods1 endReceipt, int flag)
        {
            // Reuses EndReceiptWithPaymentMethods1, the struct that endWithPaymentsMethod1 sends,
            // with the invoice command NDRV_INV_ENDWO_PAYMENT_METHOD.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(endReceipt));
            Marshal.StructureToPtr(endReceipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_ENDWO_PAYMENT_METHOD, data, Marshal.SizeOf(endReceipt), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Device------------------------------
        public int openDrawer(int flag)
        {
            // No payload: a zero pointer and a length of 0 are passed, and only the flag varies
            // between calls.
            return Api.ndrv_ioctrl((int)Api.ID.NDRV_OPEN_DRAVER, IntPtr.Zero, 0, flag);
        }

        public int displayControl(DisplayCONTROL display, int flag)
        {
            // Sends DisplayCONTROL under NDRV_DISPLAY_STRING. Any text inside it is laid out by
            // the struct's own marshaling attributes, not converted here.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(display));
            Marshal.StructureToPtr(display, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_DISPLAY_STRING, data, Marshal.SizeOf(display), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Cashier------------------------------
        public int cashierLogin(Cashier cashier, int flag)
        {
            // Login and logoff send the same Cashier type and differ only in command ID, so one
            // Cashier value can be passed to both.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(cashier));
            Marshal.StructureToPtr(cashier, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CASHIER_LOGIN, data, Marshal.SizeOf(cashier), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int cashierLogoff(Cashier cashier, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(cashier));
            Marshal.StructureToPtr(cashier, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CASHIER_LOGOFF, data, Marshal.SizeOf(cashier), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Reports------------------------------
        public int dailyReport(DailyReport report, int flag)
        {
            // Report commands send a struct describing the report and read nothing back, so the
            // status code is the only result returned to the caller.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(report));
            Marshal.StructureToPtr(report, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RUN_DAILY_REPORT, data, Marshal.SizeOf(report), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int periodicReportByDate(PeriodicReport report, int flag)
        {
            // periodicReportByDate and periodicReportByNumber take the same PeriodicReport type,
            // and only the command ID differs between them.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(report));
            Marshal.StructureToPtr(report, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PERIODIC_REPORT_BY_DATE, data, Marshal.SizeOf(report), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int periodicReportByNumber(PeriodicReport report, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(report));
            Marshal.StructureToPtr(report, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PERIODIC_REPORT_BY_NR, data, Marshal.SizeOf(report), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Status------------------------------
        public int checkDLE(ref DLEStatus dle)
        {
            // Two-step query. A request with no payload is sent first, then a read into a block
            // pre-filled with the caller's dle. On success the block is copied back into dle and 0
            // is returned; otherwise dle keeps its old value and -1 is returned.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(dle));
            Marshal.StructureToPtr(dle, data, false);
            // The request's status is not checked, so a failed request shows up only as a failed
            // read below.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_DLE_REQ, IntPtr.Zero, 0, 0);
            // The length is the struct size, so the driver fills the whole DLEStatus read back.
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DLE, data, Marshal.SizeOf(dle), 0) == 0)
            {
                // PtrToStructure builds a new DLEStatus from the filled block. This copy must
                // happen before FreeHGlobal, because the block is invalid afterwards.
                dle = (DLEStatus)Marshal.PtrToStructure(data, typeof(DLEStatus));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            // On the failure path the block is still freed, and the driver's code is replaced by
            // -1.
            Marshal.FreeHGlobal(data);
            return -1;
        }

        /// <summary>
        /// Same two-call pattern as checkDLE, with the full struct size passed as the length.
        /// </summary>
        public int checkDLE2(ref DLE2Status dle2)
        {
            // The read is given Marshal.SizeOf(dle2), so choosing DLE2Status over DLEStatus sets
            // the buffer size the driver sees.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(dle2));
            Marshal.StructureToPtr(dle2, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_DLE2, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DLE2, data, Marshal.SizeOf(dle2), 0) == 0)
            {
                dle2 = (DLE2Status)Marshal.PtrToStructure(data, typeof(DLE2Status));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int checkENQ(ref ENQStatus enq)
        {
            // Same shape as checkDLE, using the ENQ request and read commands. On failure enq is
            // left as it was passed in.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(enq));
            Marshal.StructureToPtr(enq, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_ENQ_REQ, IntPtr.Zero, 0, 0);
            // As in checkDLE, the length passed is the struct size.
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_ENQ, data, Marshal.SizeOf(enq), 0) == 0)
            {
                enq = (ENQStatus)Marshal.PtrToStructure(data, typeof(ENQStatus));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int checkStatus(ref ReadSTATUS status, int totalizersMode)
        {
            // Three driver calls run in a fixed order: set the totalizers mode, request the
            // current transaction status, then read it. The first two statuses are ignored, and
            // only the read decides between 0 and -1.
            TotalizersMode mode = new TotalizersMode();
            // The int is wrapped in a TotalizersMode struct because ndrv_ioctrl only accepts a
            // pointer and a length.
            mode.mode = totalizersMode;
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(mode));
            Marshal.StructureToPtr(mode, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_TOTALIZERS_MODE, data, Marshal.SizeOf(mode), 0);
            // The mode block is freed before the status request, so the driver has to consume it
            // during the set call.
            Marshal.FreeHGlobal(data);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_CURRENT_TRANSACTION_STATUS, IntPtr.Zero, 0, 0);
            // This block is not pre-filled from status, so its contents are unspecified until the
            // read writes them. status is replaced only when that read returns 0.
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(status));
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_CURRENT_TRANSACTION_STATUS, data2, Marshal.SizeOf(status), 0) == 0)
            {
                status = (ReadSTATUS)Marshal.PtrToStructure(data2, typeof(ReadSTATUS));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int checkStatusP(ref ReadSTATUS status)
        {
            // Same request-then-read order as checkStatus, but with NDRV_STATUS and
            // NDRV_READ_STATUS and no totalizers step. The reply fills the same ReadSTATUS type.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_STATUS, IntPtr.Zero, 0, 0);
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(status));
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_STATUS, data, Marshal.SizeOf(status), 0) == 0)
            {
                status = (ReadSTATUS)Marshal.PtrToStructure(data, typeof(ReadSTATUS));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readRepositoryInfo(ref RepositoryINFO info)
        {
            // The request goes out before the block exists and carries no payload. Only
            // NDRV_READ_REPOSITORY_INFO writes into the block.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_REPOSITORY_INFO, IntPtr.Zero, 0, 0);
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_REPOSITORY_INFO, data, Marshal.SizeOf(info), 0) == 0)
            {
                info = (RepositoryINFO)Marshal.PtrToStructure(data, typeof(RepositoryINFO));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        //--------------------Cash------------------------------
        public int cashIn(CashInOut cash, int flag)
        {
            // cashIn and cashOut share CashInOut, so one value can be sent by either. The command
            // ID selects NDRV_CASHIN or NDRV_CASHOUT.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(cash));
            Marshal.StructureToPtr(cash, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CASHIN, data, Marshal.SizeOf(cash), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int cashOut(CashInOut cash, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(cash));
            Marshal.StructureToPtr(cash, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CASHOUT, data, Marshal.SizeOf(cash), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Non-fiscal printout------------------------------
        public int startNonfiscalPrintout(NonFiscalPrintout printout, int flag)
        {
            // Open, line and close for a non-fiscal printout all take NonFiscalPrintout, so the
            // caller can reuse one struct type across the sequence and change its fields between
            // calls.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(printout));
            Marshal.StructureToPtr(printout, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_NONFISCAL_PRINTOUT_OPEN, data, Marshal.SizeOf(printout), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int addLineNonfiscalPrintout(NonFiscalPrintout printout, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(printout));
            Marshal.StructureToPtr(printout, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_NONFISCAL_PRINTOUT_LINE, data, Marshal.SizeOf(printout), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endNonfiscalPrintout(NonFiscalPrintout printout, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(printout));
            Marshal.StructureToPtr(printout, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_NONFISCAL_PRINTOUT_CLOSE, data, Marshal.SizeOf(printout), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int endPrint(PrintEnd end, int flag)
        {
            // PrintEnd goes out under NDRV_PRINT_END with the caller's flag, and the raw status is
            // returned.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(end));
            Marshal.StructureToPtr(end, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PRINT_END, data, Marshal.SizeOf(end), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int changeReportWithPayments2(ChangeReport2 change, int flag)
        {
            // ChangeReport2 is paired with NDRV_CHANGE_REPORTWITH_PAYMENTS2, while the next two
            // methods send the ChangeReport type instead.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(change));
            Marshal.StructureToPtr(change, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CHANGE_REPORTWITH_PAYMENTS2, data, Marshal.SizeOf(change), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int changeReportWithPayments(ChangeReport change, int flag)
        {
            // The with-payments and without-payments variants share ChangeReport and differ only
            // in command ID.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(change));
            Marshal.StructureToPtr(change, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CHANGE_REPORTWITH_PAYMENTS, data, Marshal.SizeOf(change), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int changeReportWithoutPayments(ChangeReport change, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(change));
            Marshal.StructureToPtr(change, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CHANGE_REPORTWITHOUT_PAYMENTS, data, Marshal.SizeOf(change), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int cashState(CashState report, int flag)
        {
            // CashState is passed by value and nothing is read back, so the caller gets only the
            // status code.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(report));
            Marshal.StructureToPtr(report, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CASH_STATE, data, Marshal.SizeOf(report), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int printoutFromPM(PrintoutFromPM printout, int flag)
        {
            // Sends PrintoutFromPM under NDRV_PRINTOUT_FROM_PM using the usual marshal, call and
            // free sequence.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(printout));
            Marshal.StructureToPtr(printout, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PRINTOUT_FROM_PM, data, Marshal.SizeOf(printout), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int reportOfEntriesInFMBytDate(FiscalMemory fiscal, int flag)
        {
            // The two fiscal-memory entry reports share the FiscalMemory struct. The ID selects
            // the by-date or by-number command.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(fiscal));
            Marshal.StructureToPtr(fiscal, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_REPORT_OF_ENTRIES_IN_FM_BY_DATE, data, Marshal.SizeOf(fiscal), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int reportOfEntriesInFMByNr(FiscalMemory fiscal, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(fiscal));
            Marshal.StructureToPtr(fiscal, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_REPORT_OF_ENTRIES_IN_FM_BY_NR, data, Marshal.SizeOf(fiscal), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int printourDataJPK(JPK jpk, int flag)
        {
            // Sends a JPK struct under NDRV_PRINTOUT_DATA_JPK. readJPKDoc further down uses
            // separate request and read types.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(jpk));
            Marshal.StructureToPtr(jpk, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PRINTOUT_DATA_JPK, data, Marshal.SizeOf(jpk), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int receiptComplete(ReceiptComplete receipt, int flag)
        {
            // ReceiptComplete and InvoiceComplete are each sent as a single struct, under
            // NDRV_RCP_COMPLETE and NDRV_INV_COMPLETE. This contrasts with the step-by-step start,
            // item and end calls above.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(receipt));
            Marshal.StructureToPtr(receipt, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_COMPLETE, data, Marshal.SizeOf(receipt), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int invoiceComplete(InvoiceComplete invoice, int flag)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(invoice));
            Marshal.StructureToPtr(invoice, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_INV_COMPLETE, data, Marshal.SizeOf(invoice), flag);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Errors------------------------------
        public int setErrorsControl(ref ErrorsControl control, int flag)
        {
            // Sends control first. When control.mode is 2 or 3, it also issues
            // NDRV_READ_ERRORS_CONTROL into the same block and replaces control with the block's
            // contents. For example, mode 1 returns the send status, while mode 2 returns the read
            // status.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(control));
            Marshal.StructureToPtr(control, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_ERRORS_CONTROL, data, Marshal.SizeOf(control), flag);
            // The branch uses the caller's mode, read before any reply arrives, so nothing the
            // driver writes can change which path runs.
            if (control.mode == 2 || control.mode == 3)
            {
                result = Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_ERRORS_CONTROL, data, Marshal.SizeOf(control), 0);
                control = (ErrorsControl)Marshal.PtrToStructure(data, typeof(ErrorsControl));
            }
            Marshal.FreeHGlobal(data);
            return result;
        }

        /// <summary>
        /// Request then read, like checkDLE. The block starts with the caller's error value, and on
        /// a failed read error is left unchanged and -1 is returned.
        /// </summary>
        public int getLastError(ref ReadERROR error)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(error));
            Marshal.StructureToPtr(error, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_LAST_ERROR, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_LAST_ERROR, data, Marshal.SizeOf(error), 0) == 0)
            {
                error = (ReadERROR)Marshal.PtrToStructure(data, typeof(ReadERROR));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        //--------------------Configuration------------------------------
        public int programBMP(IMG img)
        {
            // Uploads an image in four driver steps on one block: clear, send, send CRC and read
            // CRC. It then asks the driver to calculate a CRC for a fresh IMG that holds only
            // bmpPath, and returns 0 only when the two crc values agree.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(img));
            Marshal.StructureToPtr(img, data, false);
            // None of the six driver statuses is examined. The method's result depends only on the
            // crc comparison at the end.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_IMG_CLEAR, data, Marshal.SizeOf(img), 0);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_IMG, data, Marshal.SizeOf(img), 0);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_IMG_CRC, data, Marshal.SizeOf(img), 0);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_IMG_CRC, data, Marshal.SizeOf(img), 0);
            // The printer writes the kept image's crc into the buffer, so img is read back from it.
            img = (IMG)Marshal.PtrToStructure(data, typeof(IMG));
            Marshal.FreeHGlobal(data);
            // check starts as a default IMG with only bmpPath copied, so the calculation command
            // receives the path and no earlier crc. The crc compared below is read back from
            // check's own block.
            IMG check = new IMG();
            check.bmpPath = img.bmpPath;
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(check));
            Marshal.StructureToPtr(check, data2, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_CALC_IMG_CRC, data2, Marshal.SizeOf(check), 0);
            check = (IMG)Marshal.PtrToStructure(data2, typeof(IMG));
            Marshal.FreeHGlobal(data2);
            // Equal crc values give 0, and any difference gives -1. Because img is not a ref
            // parameter, the caller's variable never receives the crc read back above.
            if (check.crc != img.crc)
                return -1;
            return 0;
        }

        public int sendConfigParam(ConfigParam param)
        {
            // The configuration methods from here on take no flag and pass 0 as the last
            // ndrv_ioctrl argument.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_CONFIG_PARAM, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int sendBuyerID(BuyerID param)
        {
            // Sends BuyerID under NDRV_RCP_BUYER_ID and returns the raw status.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BUYER_ID, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        //--------------------Device info------------------------------
        public int readDeviceInfoVersion4(InfoType info, ref DeviceFMInfoVersion4 readInfo)
        {
            // All device-info reads share one shape. InfoType goes out under NDRV_DEVICE_INFO in a
            // block that is freed at once. A second block, pre-filled from readInfo, then goes to
            // a type-specific read command, and readInfo is replaced only when that read returns
            // 0.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            // The status of the info-type request is not checked; only the read below decides the
            // result.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            // This block is sized by the struct type, so each read command must stay paired with
            // the struct it fills, as in every method that follows.
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DEVICE_INFO_VERSION4, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DeviceFMInfoVersion4)Marshal.PtrToStructure(data2, typeof(DeviceFMInfoVersion4));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDeviceGeneralInfo(InfoType info, ref DeviceGeneralInfo readInfo)
        {
            // Same two-block pattern: NDRV_READ_GENERAL_DEVICE_INFO fills DeviceGeneralInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_GENERAL_DEVICE_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DeviceGeneralInfo)Marshal.PtrToStructure(data2, typeof(DeviceGeneralInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDetailedForFMInfo(InfoType info, ref DetailedForFMInfo readInfo)
        {
            // Same pattern, with NDRV_READ_DETAILED_FOR_FM_INFO filling DetailedForFMInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DETAILED_FOR_FM_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DetailedForFMInfo)Marshal.PtrToStructure(data2, typeof(DetailedForFMInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDetailedAboutPower(InfoType info, ref DetailedAboutPower readInfo)
        {
            // Same pattern, with NDRV_READ_DETAILED_ABOUT_POWER filling DetailedAboutPower.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DETAILED_ABOUT_POWER, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DetailedAboutPower)Marshal.PtrToStructure(data2, typeof(DetailedAboutPower));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readPrintoutStatusInfo(InfoType info, ref PrintoutStatusInfo readInfo)
        {
            // Same pattern, with NDRV_READ_PRINTOUT_STATUS_INFO filling PrintoutStatusInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_PRINTOUT_STATUS_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (PrintoutStatusInfo)Marshal.PtrToStructure(data2, typeof(PrintoutStatusInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDrawerState(InfoType info, ref DrawerState readInfo)
        {
            // Same pattern, with NDRV_READ_DRAWER_STATE filling DrawerState.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DRAWER_STATE, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DrawerState)Marshal.PtrToStructure(data2, typeof(DrawerState));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readCacheInfo(InfoType info, ref CacheInfo readInfo)
        {
            // Same pattern, with NDRV_READ_CACHE_INFO filling CacheInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_CACHE_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (CacheInfo)Marshal.PtrToStructure(data2, typeof(CacheInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readStateOfGoodsBase(InfoType info, ref StateOfGoodsBase readInfo)
        {
            // Same pattern, with NDRV_READ_STATE_OF_GOODS_BASE filling StateOfGoodsBase.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_STATE_OF_GOODS_BASE, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (StateOfGoodsBase)Marshal.PtrToStructure(data2, typeof(StateOfGoodsBase));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDeviceFMInfoVersion3(InfoType info, ref DeviceFMInfoVersion3 readInfo)
        {
            // Same pattern for the version 3 layout. DeviceFMInfoVersion3 has its own read
            // command, separate from versions 2 and 4.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DEVICE_INFO_VERSION3, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DeviceFMInfoVersion3)Marshal.PtrToStructure(data2, typeof(DeviceFMInfoVersion3));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readDeviceFMInfoVersion2(InfoType info, ref DeviceFMInfoVersion2 readInfo)
        {
            // Same pattern for the version 2 layout, under NDRV_READ_DEVICE_INFO_VERSION2.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_DEVICE_INFO_VERSION2, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (DeviceFMInfoVersion2)Marshal.PtrToStructure(data2, typeof(DeviceFMInfoVersion2));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readPowerSupplyInfo(InfoType info, ref PowerSupplyInfo readInfo)
        {
            // Same pattern, with NDRV_READ_POWER_SUPPLY_INFO filling PowerSupplyInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_POWER_SUPPLY_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (PowerSupplyInfo)Marshal.PtrToStructure(data2, typeof(PowerSupplyInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readFiscalizationInfo(InfoType info, ref FiscalizationInfo readInfo)
        {
            // Same pattern, with NDRV_READ_FISCALIZATION_INFO filling FiscalizationInfo.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_DEVICE_INFO, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data2, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_FISCALIZATION_INFO, data2, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (FiscalizationInfo)Marshal.PtrToStructure(data2, typeof(FiscalizationInfo));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        public int readServerInfo(ref ServerInfo info)
        {
            // One block serves both calls here. The caller's info is sent with the ask command,
            // and the same block then receives the reply. Whatever info held on entry is therefore
            // what NDRV_ASK_SERVER_INFO sees.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ASK_SERVER_INFO, data, Marshal.SizeOf(info), 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_SERVER_INFO, data, Marshal.SizeOf(info), 0) == 0)
            {
                info = (ServerInfo)Marshal.PtrToStructure(data, typeof(ServerInfo));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readUSBConfig(ref USBConfig readConfig)
        {
            // The ask call runs before the block is allocated and carries no payload. The block,
            // pre-filled from readConfig, is used only by the read.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ASK_USB_CONFIG, IntPtr.Zero, 0, 0);
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(readConfig));
            Marshal.StructureToPtr(readConfig, data, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_USB_CONFIG, data, Marshal.SizeOf(readConfig), 0) == 0)
            {
                readConfig = (USBConfig)Marshal.PtrToStructure(data, typeof(USBConfig));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int sendUsbConfig(USBConfig config)
        {
            // The status is folded into 0 or -1, unlike the raw-status send methods, so the
            // driver's own code is not kept.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(config));
            Marshal.StructureToPtr(config, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_USB_CONFIG, data, Marshal.SizeOf(config), 0);
            Marshal.FreeHGlobal(data);
            if (result == 0)
                return 0;
            return -1;
        }

        public int currencyChange(CurrencyChange currency)
        {
            // The result is folded into 0 or -1 in the same way as sendUsbConfig.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(currency));
            Marshal.StructureToPtr(currency, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_CHANGE_CURRENCY, data, Marshal.SizeOf(currency), 0);
            Marshal.FreeHGlobal(data);
            if (result == 0)
                return 0;
            return -1;
        }

        public int recountPrintMode(CurrencyChange currency)
        {
            // Sends the same CurrencyChange type as currencyChange, under NDRV_PRINT_RECOUNT_MODE,
            // and folds the status into 0 or -1.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(currency));
            Marshal.StructureToPtr(currency, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PRINT_RECOUNT_MODE, data, Marshal.SizeOf(currency), 0);
            Marshal.FreeHGlobal(data);
            if (result == 0)
                return 0;
            return -1;
        }

        public int readSalePossibility(ref SalePossibility readInfo)
        {
            // As in readServerInfo, one block carries the caller's readInfo with the ask command
            // and then receives the reply.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(readInfo));
            Marshal.StructureToPtr(readInfo, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ASK_SALE_POSSIBILITY, data, Marshal.SizeOf(readInfo), 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_SALE_POSSIBILITY, data, Marshal.SizeOf(readInfo), 0) == 0)
            {
                readInfo = (SalePossibility)Marshal.PtrToStructure(data, typeof(SalePossibility));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int displayMenu()
        {
            // No payload, and any nonzero status becomes -1.
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_DISPLAY_MENU, IntPtr.Zero, 0, 0) == 0)
                return 0;
            return -1;
        }

        public int paperEjection(PaperEjection data)
        {
            // Here the parameter is named data and the unmanaged block buffer, the reverse of the
            // naming used elsewhere in the class.
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            Marshal.StructureToPtr(data, buffer, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_PAPER_EJECTION, buffer, Marshal.SizeOf(data), 0);
            Marshal.FreeHGlobal(buffer);
            if (result == 0)
                return 0;
            return -1;
        }

        public int readServiceLock(ref ServiceLock info)
        {
            // The ask call runs first with no payload. readServiceLock replaces info only when the
            // read returns 0.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ASK_SERVICE_LOCK, IntPtr.Zero, 0, 0);
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_SERVICE_LOCK, data, Marshal.SizeOf(info), 0) == 0)
            {
                info = (ServiceLock)Marshal.PtrToStructure(data, typeof(ServiceLock));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readLastEreceiptStatus(ref EreceiptStatus readStatus)
        {
            // The block is pre-filled from readStatus before the payload-less ask call, and the
            // read then overwrites it.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(readStatus));
            Marshal.StructureToPtr(readStatus, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ASK_LAST_ERECEIPT_STATUS, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_LAST_ERECEIPT_STATUS, data, Marshal.SizeOf(readStatus), 0) == 0)
            {
                readStatus = (EreceiptStatus)Marshal.PtrToStructure(data, typeof(EreceiptStatus));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int printDatabaseControl(DatabaseControl data)
        {
            // Sends DatabaseControl under NDRV_DATABASE_CONTROL and folds the status into 0 or -1.
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            Marshal.StructureToPtr(data, buffer, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_DATABASE_CONTROL, buffer, Marshal.SizeOf(data), 0);
            Marshal.FreeHGlobal(buffer);
            if (result == 0)
                return 0;
            return -1;
        }

        //--------------------Fiscal memory------------------------------
        public int setStartEndEVentNr(FiscalMemoryRecords info)
        {
            // setStartEndEVentNr and setStartEndEVentDate send the same FiscalMemoryRecords type
            // under different IDs and return 0 or -1. readFMRecord below reads an event through
            // its own request and read pair.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_START_AND_END_FM_EVENT_NUMBER, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            if (result == 0)
                return 0;
            return -1;
        }

        public int setStartEndEVentDate(FiscalMemoryRecords info)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_START_AND_END_FM_EVENT_DATE, data, Marshal.SizeOf(info), 0);
            Marshal.FreeHGlobal(data);
            if (result == 0)
                return 0;
            return -1;
        }

        public int readFMRecord(ref FMReadRecord readRecord)
        {
            // The request carries no payload, and the read goes into a block pre-filled from
            // readRecord. readRecord changes only when the read returns 0.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(readRecord));
            Marshal.StructureToPtr(readRecord, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_FM_EVENT_REQUEST, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_FM_EVENT, data, Marshal.SizeOf(readRecord), 0) == 0)
            {
                readRecord = (FMReadRecord)Marshal.PtrToStructure(data, typeof(FMReadRecord));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readPMInfo(ref PM info)
        {
            // Request then read, like readFMRecord, with PM as the reply type.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_PM_INFO, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_PM_INFO, data, Marshal.SizeOf(info), 0) == 0)
            {
                info = (PM)Marshal.PtrToStructure(data, typeof(PM));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readJPKDoc(JPKDocRequest jpk, ref JPKDocRead jpkRead)
        {
            // Two blocks are used. jpk is sent under NDRV_SEND_JPK_DOC_REQUEST and freed straight
            // after. The second block, pre-filled from jpkRead, stays until the read result is
            // either copied out or discarded.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(jpk));
            Marshal.StructureToPtr(jpk, data, false);
            IntPtr data2 = Marshal.AllocHGlobal(Marshal.SizeOf(jpkRead));
            Marshal.StructureToPtr(jpkRead, data2, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_JPK_DOC_REQUEST, data, Marshal.SizeOf(jpk), 0);
            Marshal.FreeHGlobal(data);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_JPK_DOC, data2, Marshal.SizeOf(jpkRead), 0) == 0)
            {
                jpkRead = (JPKDocRead)Marshal.PtrToStructure(data2, typeof(JPKDocRead));
                Marshal.FreeHGlobal(data2);
                return 0;
            }
            Marshal.FreeHGlobal(data2);
            return -1;
        }

        //--------------------E-receipt------------------------------
        public int sendEReceiptID(EReceipt param)
        {
            // Sends EReceipt under NDRV_ERECEIPT and returns the raw status.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_ERECEIPT, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int sendEReceiptCfg(EReceiptCfg param)
        {
            // sendEReceiptCfg and sendExtendedEReceiptCfg send the same EReceiptCfg type under
            // different IDs, which is the type readEReceiptCfg fills.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_ERECEIPT_CFG, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int sendExtendedEReceiptCfg(EReceiptCfg param)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_EXTENDED_ERECEIPT_CFG, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int readEReceiptCfg(ref EReceiptCfg param)
        {
            // The request carries the caller's param in the shared block, and the reply is read
            // into the same block under NDRV_READ_ERECEIPT.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_ERECEIPT_CFG_REQUEST, data, Marshal.SizeOf(param), 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_ERECEIPT, data, Marshal.SizeOf(param), 0) == 0)
            {
                param = (EReceiptCfg)Marshal.PtrToStructure(data, typeof(EReceiptCfg));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int setServerAddress(ServerInfo param)
        {
            // Uses ServerInfo, the type readServerInfo fills, so a value read there can be changed
            // and passed here.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_SERVER_ADDRESS, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int eDocumentCertProgramming(EDocumentCert param)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_EDOCUMENT_CERT_PROGRAM, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int mfHubSettings(MfHUBSettings param)
        {
            // MfHUBSettings goes out under NDRV_EDOCUMENT_MF_HUB_SETTINGS. readMfHubSettings below
            // fills the same type.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_EDOCUMENT_MF_HUB_SETTINGS, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int readMfHubSettings(ref MfHUBSettings settings)
        {
            // The block is pre-filled from settings, the request carries no payload, and settings
            // is replaced only when the read returns 0.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(settings));
            Marshal.StructureToPtr(settings, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_EDOCUMENT_REQUEST_MF_HUB_SETTINGS, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_EDOCUMENT_READ_MF_HUB_SETTINGS, data, Marshal.SizeOf(settings), 0) == 0)
            {
                settings = (MfHUBSettings)Marshal.PtrToStructure(data, typeof(MfHUBSettings));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        //--------------------E-document------------------------------
        public int readEDocumentData(ref EDocument param)
        {
            // This is the only method with exception handling. Anything thrown by the read call or
            // by PtrToStructure is written to the console, after which the block is freed and -1
            // is returned. The request call before the try is not covered.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_REQUEST_EDOCUMENT_DATA, data, Marshal.SizeOf(param), 0);
            try
            {
                if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_EDOCUMENT_DATA, data, Marshal.SizeOf(param), 0) == 0)
                {
                    param = (EDocument)Marshal.PtrToStructure(data, typeof(EDocument));
                    Marshal.FreeHGlobal(data);
                    return 0;
                }
            }
            catch (Exception e)
            {
                // The exception text goes to standard output only, so callers see nothing but -1.
                Console.WriteLine(e.ToString());
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int readEDocumentBaseInfo(ref EDocumentBaseInfo param)
        {
            // Shares one block between request and read, as in readServerInfo.
            // removeEDocumentFromBase takes the same EDocumentBaseInfo type, so a value read here
            // can be passed there.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_REQUEST_EDOCUMENT_BASE_INFO, data, Marshal.SizeOf(param), 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_EDOCUMENT_BASE_INFO, data, Marshal.SizeOf(param), 0) == 0)
            {
                param = (EDocumentBaseInfo)Marshal.PtrToStructure(data, typeof(EDocumentBaseInfo));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }

        public int removeEDocumentFromBase(EDocumentBaseInfo param)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_REMOVE_EDOCUMENT_FROM_BASE, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int setEDocumentVisualizationParams(EDocumentVisualization param)
        {
            // Sends EDocumentVisualization under NDRV_SET_EDOCUMENT_VISUALIZATION_PARAMS.
            // readEDocumentVisualizationParams below fills the same type.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_EDOCUMENT_VISUALIZATION_PARAMS, data, Marshal.SizeOf(param), 0);
            Marshal.FreeHGlobal(data);
            return result;
        }

        public int readEDocumentVisualizationParams(ref EDocumentVisualization param)
        {
            // The block is pre-filled from param, the request has no payload, and param is
            // replaced only when the read returns 0; otherwise -1 is returned.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(param));
            Marshal.StructureToPtr(param, data, false);
            Api.ndrv_ioctrl((int)Api.ID.NDRV_REQUEST_EDOCUMENT_VISUALIZATION_PARAMS, IntPtr.Zero, 0, 0);
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_EDOCUMENT_VISUALIZATION_PARAMS, data, Marshal.SizeOf(param), 0) == 0)
            {
                param = (EDocumentVisualization)Marshal.PtrToStructure(data, typeof(EDocumentVisualization));
                Marshal.FreeHGlobal(data);
                return 0;
            }
            Marshal.FreeHGlobal(data);
            return -1;
        }
    }
}
