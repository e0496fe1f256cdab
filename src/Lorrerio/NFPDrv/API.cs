/*
 * Declares cdecl P/Invoke entry points into the native library NFPDrv.dll, the ID enum of integer
 * codes used with them, and one managed helper. Every text or buffer argument crosses the boundary
 * as a raw IntPtr, so callers allocate unmanaged memory before each call and free it afterwards,
 * as saveEDocumentVisualization does around ndrv_log_msg. That helper decodes Base64 into a file
 * and reports the outcome through the driver's log call. It returns 0 or -1, the same numbers as
 * NDRV_OK and NDRV_ERROR.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorrerio.NFPDrv
{
    public class Api
    {
        /// <summary>
        /// Several groups share one numeric space, so values repeat: NFLAGS_CHECK_STATUS,
        /// NFLAGS_CHECK_LAST_ERROR and NFLAGS_CASH_CONTROL equal NDRV_DRV_VERSION,
        /// NDRV_SEND_DLE_REQ and NDRV_SEND_ENQ_REQ (1, 2 and 4). Casting an int back to ID, or
        /// calling ToString on a member, can therefore give a name from the wrong group, so compare
        /// numeric values instead.
        /// </summary>
        public enum ID
        {
            NDRV_OK = 0,
            NDRV_ERROR = -1,

            /// <summary>
            /// The three flags are distinct bits and can be OR-ed together: for example, 1 | 4 = 5
            /// sets the status-check and cash-control bits.
            /// </summary>
            NFLAGS_CHECK_STATUS = 1,
            NFLAGS_CHECK_LAST_ERROR = 2,
            NFLAGS_CASH_CONTROL = 4,

            /// <summary>
            /// Judging by their names, the command codes fall into hundreds: below 100 for queries
            /// and settings, the 100s for reports and cash in/out, the 200s for receipts, the 300s
            /// for invoices, 400s for drawer and display, 500s for cashier, 600s for non-fiscal
            /// printouts, and 700 for print end.
            /// </summary>
            NDRV_DRV_VERSION = 1,
            NDRV_SEND_DLE_REQ = 2,
            NDRV_READ_DLE = 3,
            NDRV_SEND_ENQ_REQ = 4,
            NDRV_READ_ENQ = 5,
            NDRV_PRN_VERSION = 6,
            NDRV_READ_PRN_VERSION = 7,
            NDRV_STATUS = 8,
            NDRV_READ_STATUS = 9,
            NDRV_LAST_ERROR = 10,
            NDRV_READ_LAST_ERROR = 11,
            NDRV_DEVICE_TIME = 12,
            NDRV_READ_DEVICE_TIME = 13,
            NDRV_COMMUNICATION_PORT = 14,
            NDRV_READ_COMMUNICATION_PORT = 15,
            NDRV_PM_INFO = 16,
            NDRV_READ_PM_INFO = 17,
            NDRV_PROCESS_LOG_INFO = 18,
            NDRV_READ_PROCESS_LOG_INFO = 19,
            NDRV_REPOSITORY_INFO = 20,
            NDRV_READ_REPOSITORY_INFO = 21,
            NDRV_SET_DATE = 22,
            NDRV_SET_PTU = 23,
            NDRV_AUTO_SET_PTU = 24,
            NDRV_SET_TOTALIZERS_MODE = 25,
            NDRV_CURRENT_TRANSACTION_STATUS = 26,
            NDRV_READ_CURRENT_TRANSACTION_STATUS = 27,
            NDRV_SEND_PACKET = 28,
            NDRV_READ_PACKET = 29,
            NDRV_SEND_DLE2 = 30,
            NDRV_READ_DLE2 = 31,
            NDRV_CHECK_STATUS = 32,
            NDRV_SEND_IMG_CLEAR = 33,
            NDRV_SEND_IMG = 34,
            NDRV_SEND_IMG_CRC = 35,
            NDRV_READ_IMG_CRC = 36,
            NDRV_CALC_IMG_CRC = 37,
            NDRV_SEND_CONFIG_PARAM = 38,
            NDRV_SEND_ANIMATION = 39,
            NDRV_FUNCTION_ANIMATION = 40,
            NDRV_RCP_BUYER_ID = 41,
            NDRV_DEVICE_INFO = 42,
            NDRV_READ_DEVICE_INFO_VERSION4 = 43,
            NDRV_SET_START_AND_END_FM_EVENT_DATE = 44,
            NDRV_SET_START_AND_END_FM_EVENT_NUMBER = 45,
            NDRV_SEND_FM_EVENT_REQUEST = 46,
            NDRV_READ_FM_EVENT = 47,
            NDRV_SEND_JPK_DOC_REQUEST = 48,
            NDRV_READ_JPK_DOC = 49,
            NDRV_SEND_ERECEIPT_CFG = 50,
            NDRV_SEND_ERECEIPT_CFG_REQUEST = 51,
            NDRV_READ_ERECEIPT = 52,
            NDRV_READ_GENERAL_DEVICE_INFO = 53,
            NDRV_READ_DETAILED_FOR_FM_INFO = 54,
            NDRV_READ_DETAILED_ABOUT_POWER = 55,
            NDRV_READ_PRINTOUT_STATUS_INFO = 56,
            NDRV_READ_DRAWER_STATE = 57,
            NDRV_READ_CACHE_INFO = 58,
            NDRV_READ_STATE_OF_GOODS_BASE = 59,
            NDRV_READ_DEVICE_INFO_VERSION2 = 60,
            NDRV_READ_DEVICE_INFO_VERSION3 = 61,
            NDRV_READ_POWER_SUPPLY_INFO = 62,
            NDRV_SEND_EXTENDED_ERECEIPT_CFG = 63,
            NDRV_READ_FISCALIZATION_INFO = 64,
            NDRV_ASK_SERVER_INFO = 65,
            NDRV_READ_SERVER_INFO = 66,
            NDRV_SEND_USB_CONFIG = 67,
            NDRV_ASK_USB_CONFIG = 68,
            NDRV_READ_USB_CONFIG = 69,
            NDRV_CHANGE_CURRENCY = 70,
            NDRV_ASK_LAST_ERECEIPT_STATUS = 71,
            NDRV_READ_LAST_ERECEIPT_STATUS = 72,
            NDRV_ASK_SALE_POSSIBILITY = 73,
            NDRV_READ_SALE_POSSIBILITY = 74,
            NDRV_DISPLAY_MENU = 75,
            NDRV_PRINT_RECOUNT_MODE = 76,
            NDRV_ASK_SERVICE_LOCK = 77,
            NDRV_READ_SERVICE_LOCK = 78,
            NDRV_DATABASE_CONTROL = 79,
            NDRV_PAPER_EJECTION = 80,
            NDRV_SET_SERVER_ADDRESS = 81,
            NDRV_EDOCUMENT_CERT_PROGRAM = 82,
            NDRV_EDOCUMENT_MF_HUB_SETTINGS = 83,
            NDRV_EDOCUMENT_REQUEST_MF_HUB_SETTINGS = 84,
            NDRV_EDOCUMENT_READ_MF_HUB_SETTINGS = 85,
            NDRV_REQUEST_EDOCUMENT_DATA = 86,
            NDRV_READ_EDOCUMENT_DATA = 87,
            NDRV_REQUEST_EDOCUMENT_BASE_INFO = 88,
            NDRV_READ_EDOCUMENT_BASE_INFO = 89,
            NDRV_REMOVE_EDOCUMENT_FROM_BASE = 90,
            NDRV_SET_EDOCUMENT_VISUALIZATION_PARAMS = 91,
            NDRV_REQUEST_EDOCUMENT_VISUALIZATION_PARAMS = 92,
            NDRV_READ_EDOCUMENT_VISUALIZATION_PARAMS = 93,

            NDRV_RUN_DAILY_REPORT = 100,
            NDRV_CHANGE_REPORTWITHOUT_PAYMENTS = 101,
            NDRV_CHANGE_REPORTWITH_PAYMENTS = 102,
            NDRV_PERIODIC_REPORT_BY_DATE = 103,
            NDRV_PERIODIC_REPORT_BY_NR = 104,
            NDRV_REPORT_OF_ENTRIES_IN_FM_BY_DATE = 105,
            NDRV_REPORT_OF_ENTRIES_IN_FM_BY_NR = 106,
            NDRV_SERVICE_REVIEW_REPORT = 107,
            NDRV_CASH_STATE = 108,
            NDRV_PRINTOUT_FROM_PM = 109,
            NDRV_PRINTOUT_DATA_JPK = 110,
            NDRV_CHANGE_REPORTWITH_PAYMENTS2 = 111,

            NDRV_CASHIN = 112,
            NDRV_CASHOUT = 113,

            NDRV_RCP_START = 200,
            NDRV_RCP_ITEM = 201,
            NDRV_RCP_END = 202,
            NDRV_ABORT = 203,
            NDRV_RCP_DISCOUNT = 204,
            NDRV_RCP_DISCOUNTPTU = 205,
            NDRV_RCP_DISCOUNTSUB = 206,
            NDRV_RCP_BAILIN = 207,
            NDRV_RCP_BAILINST = 208,
            NDRV_RCP_BAILOUT = 209,
            NDRV_RCP_BAILOUTST = 210,
            NDRV_RCP_END1 = 211,
            NDRV_RCP_PAYMENT = 212,
            NDRV_RCP_END2 = 213,
            NDRV_RCP_COMPLETE = 214,
            NDRV_COMPLETE_CHECK = 215,
            NDRV_PREPAYMENT = 216,
            NDRV_RCP_BAIL = 217,
            NDRV_ERECEIPT = 218,
            /// <summary>
            /// This is an alias rather than a new code: online receipt start is the same 200 as
            /// NDRV_RCP_START, while the offline variant has its own code, 219.
            /// </summary>
            NDRV_RCP_ONLINE_START = NDRV_RCP_START,
            NDRV_RCP_OFFLINE_START = 219,

            NDRV_INV_START = 300,
            NDRV_INV_ITEM = 301,
            NDRV_INV_END = 302,
            NDRV_INV_OPTIONS = 303,
            NDRV_INV_COMPLETE = 304,
            NDRV_INV_ENDWO = 306,
            NDRV_INV_ENDWO_PAYMENT_METHOD = 307,
            NDRV_INV_ONLINE_START = 308,
            /// <summary>
            /// Here the alias runs the other way: offline invoice start shares 300 with
            /// NDRV_INV_START, and the online variant has 308.
            /// </summary>
            NDRV_INV_OFFLINE_START = NDRV_INV_START,

            NDRV_OPEN_DRAVER = 400,
            NDRV_DISPLAY_STRING = 401,
            NDRV_ERRORS_CONTROL = 402,
            NDRV_READ_ERRORS_CONTROL = 403,
            NDRV_DISPLAY_STRING2 = 404,

            NDRV_CASHIER_LOGIN = 500,
            NDRV_CASHIER_LOGOFF = 501,
            NDRV_CASHIER_STATE = 502,
            NDRV_READ_CASHIER_STATE = 503,

            NDRV_NONFISCAL_PRINTOUT_OPEN = 600,
            NDRV_NONFISCAL_PRINTOUT_LINE = 601,
            NDRV_NONFISCAL_PRINTOUT_CLOSE = 602,

            NDRV_PRINT_END = 700
        };

        /// <summary>
        /// The native exports use cdecl, and declaring them with the default StdCall would
        /// unbalance the stack in 32-bit processes.
        /// </summary>
        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_init(int devType);

        /// <summary>
        /// CharSet.Ansi has no effect on an IntPtr parameter, so the caller must pass a pointer to
        /// an ANSI string it has already allocated and must free it after the call.
        /// </summary>
        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int ndrv_enable_log(IntPtr dir);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_disable_log();

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int ndrv_log_msg(IntPtr msg, int len);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_auto_test();

        /// <summary>
        /// No buffer length is passed, so the caller owns the memory behind version and must size
        /// it for whatever the library writes there.
        /// </summary>
        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_drv_version(IntPtr version);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_prn_version(IntPtr version);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int ndrv_open_serial(IntPtr name, int baudrate, int thread);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_open_serial_ex(IntPtr param);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_open_tcpip(IntPtr host, int port);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_open_tcpip_ex(IntPtr param);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_close();

        /// <summary>
        /// This is the general command call, and an ID member needs an explicit (int) cast to be
        /// passed as id. data and len describe memory that the caller owns.
        /// </summary>
        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_ioctrl(int id, IntPtr data, int len, int flags);

        [DllImport("NFPDrv.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ndrv_get_last_error(IntPtr lastError);

        /// <summary>
        /// Returns 0 when the Base64 text decodes and the file is written. Any exception from
        /// decoding or writing is caught and turned into -1: for example, FormatException for
        /// malformed Base64, ArgumentNullException for a null argument, or an IO error for a bad
        /// path.
        /// </summary>
        public static int saveEDocumentVisualization(string base64Data, string filePath)
        {
            try
            {
                // Every 4 Base64 characters give up to 3 bytes, so "AAEC" becomes the bytes 0x00,
                // 0x01 and 0x02.
                byte[] imageData = Convert.FromBase64String(base64Data);

                // WriteAllBytes creates the file or fully overwrites an existing one, and a
                // missing directory throws into the catch block.
                System.IO.File.WriteAllBytes(filePath, imageData);
                // The message is copied to unmanaged ANSI memory and freed only after ndrv_log_msg
                // returns, so the library must not keep the pointer.
                IntPtr text = Marshal.StringToHGlobalAnsi("Dane zapisano do pliku: " + filePath);
                ndrv_log_msg(text, ("Dane zapisano do pliku: " + filePath).Length);
                Marshal.FreeHGlobal(text);
                return 0;
            }
            catch (Exception ex)
            {
                // The success path's allocate, log and free sequence is repeated here, with the
                // exception message after the fixed prefix.
                IntPtr text = Marshal.StringToHGlobalAnsi("Wystąpił błąd: " + ex.Message);
                ndrv_log_msg(text, ("Wystąpił błąd: " + ex.Message).Length);
                Marshal.FreeHGlobal(text);
                return -1;
            }
        }
    }
}
