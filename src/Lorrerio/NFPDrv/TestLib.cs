/*
 * Drives a fiscal printer driver through a series of test scenarios: receipts, invoices, deposit
 * (bail) operations, reports, non-fiscal printouts, e-document and e-receipt settings, and reads
 * of fiscal and protected memory. Most methods fill plain structures and pass them to a fresh
 * ApiWrapper. A few call Api.ndrv_ioctrl directly, copying a structure into unmanaged memory with
 * Marshal, reading it back and freeing it. Receipt and invoice tests follow the same order: start
 * the document, add lines, then end it. When the start call fails, check_error reports the device
 * state and aborts. When the end call fails, handle_error polls the device until it recovers or
 * aborts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NFPDrv;

namespace Lorrerio.NFPDrv
{
    /// <summary>
    /// The class holds no fields, so the methods share no state. Each test builds its own
    /// structures and its own ApiWrapper, and the device's transaction state is the only thing that
    /// carries over from one call to the next.
    /// </summary>
    public class TestLib
    {
        /// <summary>
        /// This is the only call to ndrv_init in the class. It is kept apart from the tests, so a
        /// caller runs it separately and chooses when.
        /// </summary>
        public void init()
        {
            Api.ndrv_init(0);
        }

        

        /// <summary>
        /// Reports the device's current error once, through a message box and the log, and then
        /// always aborts the open transaction. It returns -1 in every case. The callers in this
        /// class ignore that value and return -1 themselves right after calling it.
        /// </summary>
        static int check_error()
        {
            LastError lastError = new LastError();
            // The unmanaged buffer is sized from the managed LastError layout, so the driver's
            // record and the struct have to match field for field. If they don't, PtrToStructure
            // reads the wrong offsets.
            IntPtr ptrLast = Marshal.AllocHGlobal(Marshal.SizeOf(lastError));

            // Copying the default struct in first means the buffer holds defined contents before
            // the driver writes into it. The false argument skips freeing old contents, which is
            // correct because a freshly allocated block holds none.
            Marshal.StructureToPtr(lastError, ptrLast, false);
            // Checks the status before reading the last error, so the LastError record
            // describes the device's current state.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_CHECK_STATUS, IntPtr.Zero, 0, (int)Api.ID.NFLAGS_CHECK_STATUS);
            // The driver fills ptrLast in place. Until PtrToStructure copies it back on the next
            // step, the managed lastError still holds only default values.
            Api.ndrv_get_last_error(ptrLast);

            lastError = (LastError)Marshal.PtrToStructure(ptrLast, typeof(LastError));
            // The buffer is freed as soon as its contents have been copied into the managed
            // struct. Nothing later in the method touches ptrLast.
            Marshal.FreeHGlobal(ptrLast);

            

            // The checks run in a fixed priority: paper-out, then offline, then a mechanism error,
            // then the device's own error code. If several conditions hold at once, only the first
            // one found is reported. For example, a printer that is both out of paper and offline
            // shows only the paper message.
            if (lastError.dle.isPaperOut == 1)
            {
                System.Windows.Forms.MessageBox.Show("Brak papieru.");
                new ApiWrapper().logMsg("Brak papieru.");
            }
            else if (lastError.dle.isOnline == 0)
            {
                System.Windows.Forms.MessageBox.Show("Drukarka jest offline.");
                new ApiWrapper().logMsg("Drukarka jest offline.");
            }
            else if (lastError.dle.isPrinterErr == 1)
            {
                System.Windows.Forms.MessageBox.Show("Błąd mechanizmu drukującego.");
                new ApiWrapper().logMsg("Błąd mechanizmu drukującego.");
            }
            else if (lastError.errorCodeFromDevice != 0)
            {
                // The device's own description text is used only when none of the three flags
                // matched and errorCodeFromDevice is non-zero. An error code of zero with no flags
                // set falls through to the generic message below.
                System.Windows.Forms.MessageBox.Show(lastError.errorDescriptionDevice);
                new ApiWrapper().logMsg(lastError.errorDescriptionDevice);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Nieznany błąd.");
                new ApiWrapper().logMsg("Nieznany błąd.");
            }


            // The abort runs after every branch, including the unknown-error case, so a failed
            // start never leaves a transaction open. The AbortTransaction goes out with its
            // default field values, because none are set.
            AbortTransaction data = new AbortTransaction();
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(data));

            Marshal.StructureToPtr(data, ptr, false);
            // The third argument is the marshaled size and the fourth is a zero flag word. This
            // matches the other direct ioctl calls in this class, which take the form pointer,
            // size, flags.
            Api.ndrv_ioctrl((int)Api.ID.NDRV_ABORT, ptr, Marshal.SizeOf(data), 0);
            Marshal.FreeHGlobal(ptr);


            // The fixed -1 lets a caller write "return check_error();", although the tests here
            // call it and then return -1 on their own.
            return -1;
        }

        /// <summary>
        /// Polls NDRV_COMPLETE_CHECK until it returns 0, which counts as recovered and gives
        /// 0. Paper-out, offline and mechanism errors only show a message and loop again, so the
        /// operator can fix the printer and the document goes on. A device error code or an unknown
        /// error aborts the transaction and returns -1.
        /// </summary>
        static int handle_error()
        {
            int result;
            do
            {
                // Each round sends a fresh NDRV_COMPLETE_CHECK with no input buffer. A result of 0
                // is the only way out of the loop other than the two abort paths.
                result = Api.ndrv_ioctrl((int)Api.ID.NDRV_COMPLETE_CHECK, IntPtr.Zero, 0, 0);

                if (result == 0)
                {
                    break;
                }
                if (result != 0)
                {
                    // Unlike check_error, this reads the last error without sending
                    // NDRV_CHECK_STATUS first. The record therefore reflects whatever the failed
                    // completion check left behind.
                    LastError lastError = new LastError();
                    IntPtr ptrLast = Marshal.AllocHGlobal(Marshal.SizeOf(lastError));

                    Marshal.StructureToPtr(lastError, ptrLast, false);
                    Api.ndrv_get_last_error(ptrLast);

                    lastError = (LastError)Marshal.PtrToStructure(ptrLast, typeof(LastError));
                    Marshal.FreeHGlobal(ptrLast);

                    

                    // The three flag branches show a message and then fall out of the if chain
                    // without returning. Because result is still non-zero, the do-while condition
                    // sends another completion check.
                    if (lastError.dle.isPaperOut == 1)
                    {
                        // MessageBox.Show is modal and blocks the calling thread until it is
                        // dismissed. The next poll therefore happens only after the operator
                        // closes the message, which gives time to reload paper or bring the
                        // printer online.
                        System.Windows.Forms.MessageBox.Show("Brak papieru.");
                        new ApiWrapper().logMsg("Brak papieru.");
                    }
                    else if (lastError.dle.isOnline == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Drukarka jest offline.");
                        new ApiWrapper().logMsg("Drukarka jest offline.");
                    }
                    else if (lastError.dle.isPrinterErr == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Błąd mechanizmu drukującego.");
                        new ApiWrapper().logMsg("Błąd mechanizmu drukującego.");
                    }
                    else
                    {
                        // A non-zero device code is treated as final: the code shows the device's
                        // text, aborts and returns -1. It never polls again for this error.
                        if (lastError.errorCodeFromDevice != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(lastError.errorDescriptionDevice);
                            new ApiWrapper().logMsg(lastError.errorDescriptionDevice);
                            AbortTransaction data = new AbortTransaction();
                            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(data));

                            Marshal.StructureToPtr(data, ptr, false);
                            Api.ndrv_ioctrl((int)Api.ID.NDRV_ABORT, ptr, Marshal.SizeOf(data), 0);
                            Marshal.FreeHGlobal(ptr);
                            // The buffer is freed before returning, so this early exit leaks no
                            // unmanaged memory.
                            return -1;
                        }
                        else
                        {
                            // With no flag set and a device code of 0, the generic message is
                            // shown. Control then reaches the shared abort below, so this case
                            // also ends with -1.
                            System.Windows.Forms.MessageBox.Show("Nieznany błąd.");
                            new ApiWrapper().logMsg("Nieznany błąd.");
                        }
                        AbortTransaction data1 = new AbortTransaction();
                        IntPtr ptr1 = Marshal.AllocHGlobal(Marshal.SizeOf(data1));

                        Marshal.StructureToPtr(data1, ptr1, false);
                        Api.ndrv_ioctrl((int)Api.ID.NDRV_ABORT, ptr1, Marshal.SizeOf(data1), 0);
                        Marshal.FreeHGlobal(ptr1);
                        // Any error branch other than the three flags returns here or above, so
                        // the loop only repeats for paper-out, offline or mechanism errors.
                        return -1;
                    }
                }
                   
            } while (result != 0);

            // Reached only through the break on a zero result, which means the device completed
            // the pending operation.
            return 0;
        }


        /// <summary>
        /// Divides by 1000 and rounds half up on the remainder. For example, 246800 gives 246 with
        /// remainder 800, which is at least 500, so the result is 247. 12499 gives 12, and 12500
        /// gives 13.
        /// </summary>
        public long RoundedDiv1000(long price)
        {
            long dividend = price / 1000;
            
            // C# division truncates toward zero and the remainder takes the sign of the dividend.
            // A negative price therefore never reaches 500 here: -1700 gives -1, not -2.
            if (price % 1000 >= 500)
            {
                dividend = dividend + 1;
            }


            return dividend;
        }

       

        /// <summary>
        /// Sends the e-receipt configuration twice from one structure, then reads it back into the
        /// same variable. The second send keeps every field from the first except typeK and format.
        /// </summary>
        public int testERceiptCfg()
        {
            EReceiptCfg cfg = new EReceiptCfg();
            cfg.addres = "https://ereceipt.example/eReceiptRest/api/StoreReceipt";
            cfg.encryption = 0;
            cfg.format = 2;
            cfg.protocol = 0;
            cfg.key = "";

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.sendExtendedEReceiptCfg(cfg);
            // Only typeK and format change between the two sends. The address, encryption and
            // protocol set above go out again unchanged.
            cfg.typeK = 1;
            cfg.format = 1;
            apiWrapper.sendExtendedEReceiptCfg(cfg);
            // readEReceiptCfg takes cfg by reference, so whatever it returns overwrites the values
            // that were just sent.
            apiWrapper.readEReceiptCfg(ref cfg);

            return 0;
        }

        /// <summary>
        /// Like testERceiptCfg, but the first send uses typeK 2 and may carry extra fields, chosen
        /// by which enum member typeK equals.
        /// </summary>
        public int testERceiptCfgEx()
        {
            EReceiptCfg cfg = new EReceiptCfg();
            cfg.typeK = 2;
            cfg.addres = "https://ereceipt.example/eReceiptRest/api/StoreReceipt";
            cfg.encryption = 0;
            cfg.format = 2;
            cfg.protocol = 0;
            cfg.key = "";

            // Only the block whose enum value equals the current typeK of 2 takes effect. If
            // neither block matches, the first send carries only the common fields set above.
            if (cfg.typeK == (byte)EReceiptCfg.TypeKEnum.typeKTransmissionParametersEx)
            {
                cfg.mode = 0;
                cfg.timeout = 10;
                cfg.messageTimeout = 100;
                cfg.checkConnection = 1;
            }

            // Only one documentTypesAllowed flag is set here, and it is cast to byte. A flag value
            // above 255 would be cut off by the cast.
            if (cfg.typeK == (byte)EReceiptCfg.TypeKEnum.typeKSettingsDocumentTypesAllowed)
            {
                cfg.documentTypesAllowed = (byte)EReceiptDocumentFlags.daySummarySalesReceipt;
            }

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.sendExtendedEReceiptCfg(cfg);
            // Switching to typeK 1 and format 1 repeats the second step of testERceiptCfg. Any
            // extended fields set above stay in the structure for this send.
            cfg.typeK = 1;
            cfg.format = 1;
            apiWrapper.sendExtendedEReceiptCfg(cfg);
            apiWrapper.readEReceiptCfg(ref cfg);

            return 0;
        }
        /// <summary>
        /// Reads the visualization parameters into a default structure passed by reference. The
        /// result of the call is not checked, and the method always returns 0.
        /// </summary>
        public int testReadEDocumentVisualizationParams()
        {
            EDocumentVisualization data = new EDocumentVisualization();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readEDocumentVisualizationParams(ref data);

            return 0;
        }

        /// <summary>
        /// Sets the strategy, compression and filter values and sends them in one call. Fields left
        /// unset go out with their default values.
        /// </summary>
        public int testSetEDocumentVisualizationParams()
        {
            EDocumentVisualization data = new EDocumentVisualization();
            data.strategy = 1;
            data.compression = 0;
            data.filter = 2;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.setEDocumentVisualizationParams(data);

            return 0;
        }

        /// <summary>
        /// Asks for the entry with JPKID 1 to be removed. Only that field is set before the call.
        /// </summary>
        public int testRemoveEDocumentFromBase()
        {
            EDocumentBaseInfo data = new EDocumentBaseInfo();
            data.JPKID = 1;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.removeEDocumentFromBase(data);

            return 0;
        }
        /// <summary>
        /// The mode, protocol and status are filled in before the read. Because the structure is
        /// passed by reference, the call can replace all three.
        /// </summary>
        public int testReadEDocumentBaseInfo()
        {
            EDocumentBaseInfo data = new EDocumentBaseInfo();
            data.mode = (byte)EDocumentBaseInfo.ModeEnum.configurationParameters;
            data.protocol = (byte)EDocumentBaseInfo.ProtocolEnum.lorrerio;
            data.status = (byte)EDocumentBaseInfo.StatusEnum.noData;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readEDocumentBaseInfo(ref data);

            return 0;
        }
        /// <summary>
        /// Requests basic XML data for document number 1, searched by type and number, in normal
        /// mode. Unlike testReadEDocumentVisualization, it makes a single wrapper call and does not
        /// loop over parts.
        /// </summary>
        public int testReadEDocumentData()
        {
            EDocument data = new EDocument();
            data.mode = (byte)EDocument.ModeEnum.normal;
            data.searchingType = (byte)EDocument.SearchingTypeEnum.searchByTypeNumber;
            data.number = 1;
            data.dataType = (byte)EDocument.DataTypeEnum.xmlBasic;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readEDocumentData(ref data);

            return 0;
        }
        /// <summary>
        /// Fetches a document's visualization in parts through two direct ioctls per round and
        /// appends each part's data to rawData. Once the data is complete, it is handed to
        /// Api.saveEDocumentVisualization. The device's status byte decides whether another round
        /// runs.
        /// </summary>
        public int testReadEDocumentVisualization()
        {
            EDocument data = new EDocument();
            data.mode = (byte)EDocument.ModeEnum.normal;
            data.searchingType = (byte)EDocument.SearchingTypeEnum.searchByTypeNumber;
            data.number = 1;
            data.searchingType = (byte)EDocument.SearchingTypeEnum.searchByTypeNumber;
            // searchingType and number are each assigned twice. The values sent are the last ones:
            // search by type and number, with number 0.
            data.number = 0;
            data.dataType = (byte)EDocument.DataTypeEnum.bmpFrame;
            // On Windows, a path that starts with a backslash is resolved against the root of the
            // current drive, not against the working directory.
            string filePath = "\\obraz.png";
            // Collects the data field of every part that arrives with the sendingData status, in
            // arrival order. The parts are joined with no separator.
            StringBuilder rawData = new StringBuilder();
            bool isLoop = false;

            // One unmanaged buffer, sized for EDocument, serves every round. It is freed on each
            // exit path: the error return inside the loop and the normal end after it.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(data));

            do
            {
                // The request, with the mode the last part set, is copied to unmanaged memory
                // before each ioctl 86. Both ioctls read the same buffer.
                Marshal.StructureToPtr(data, ptr, false);
                Api.ndrv_ioctrl((int)Api.ID.NDRV_REQUEST_EDOCUMENT_DATA, ptr, Marshal.SizeOf(data), 0);

                // A zero result means the read filled the buffer. Any other result goes to the
                // error branch, which inspects the last device error.
                if (Api.ndrv_ioctrl((int)Api.ID.NDRV_READ_EDOCUMENT_DATA, ptr, Marshal.SizeOf(data), 0) == 0)
                {
                    // The whole structure is replaced by the device's reply. Status, data and
                    // dataType therefore all come from the device from this point on, including
                    // the dataType checked after the loop.
                    data = (EDocument)Marshal.PtrToStructure(ptr, typeof(EDocument));

                    // Inside a do-while, continue jumps to the while (isLoop) test. Each case
                    // therefore decides through isLoop alone whether another request is sent.
                    switch (data.status)
                    {
                        // Each data-bearing part is appended, and the next request asks for the
                        // following part. This repeats until a status arrives that sets isLoop to
                        // false.
                        case (byte)EDocument.StatusEnum.sendingData:
                            new ApiWrapper().logMsg("Status: wysyłanie danych.");
                            rawData.Append(data.data);
                            data.mode = (byte)EDocument.ModeEnum.getNextPart;
                            isLoop = true;
                            continue;
                        case (byte)EDocument.StatusEnum.enofData:
                            new ApiWrapper().logMsg("Status: koniec danych.");
                            isLoop = false;
                            continue;
                        case (byte)EDocument.StatusEnum.noData:
                            new ApiWrapper().logMsg("Status: brak danych.");
                            isLoop = false;
                            continue;
                        // While the device is still preparing data, the code waits 100 ms and asks
                        // again in getNextPart mode. No limit is placed on the number of retries.
                        case (byte)EDocument.StatusEnum.dataInProgress:
                            new ApiWrapper().logMsg("Status: w trakcie przetwarzania danych.");
                            data.mode = (byte)EDocument.ModeEnum.getNextPart;
                            isLoop = true;
                            Thread.Sleep(100);
                            continue;
                        // An invalid parameter ends the loop even though the mode is set to
                        // getNextPart. That mode is never sent, because the loop stops before
                        // another request.
                        case (byte)EDocument.StatusEnum.inavalidParameter:
                            new ApiWrapper().logMsg("Status: niepoprawne parametry.");
                            data.mode = (byte)EDocument.ModeEnum.getNextPart;
                            isLoop = false;
                            continue;
                        case (byte)EDocument.StatusEnum.invalidState:
                            new ApiWrapper().logMsg("Status: błąd, nie można rozpocząć nowego generowania, najpierw musi zakończyć się poprzednie.");
                            isLoop = false;
                            continue;
                        case (byte)EDocument.StatusEnum.error:
                            new ApiWrapper().logMsg("Status: błąd.");
                            isLoop = false;
                            continue;
                        default:
                            new ApiWrapper().logMsg("Status: nieznany.");
                            isLoop = false;
                            continue;
                    }
                }
                else
                {
                    LastError lastError = new LastError();
                    IntPtr ptrLast = Marshal.AllocHGlobal(Marshal.SizeOf(lastError));

                    Marshal.StructureToPtr(lastError, ptrLast, false);
                    Api.ndrv_ioctrl((int)Api.ID.NDRV_CHECK_STATUS, IntPtr.Zero, 0, (int)Api.ID.NFLAGS_CHECK_STATUS);
                    Api.ndrv_get_last_error(ptrLast);
                    lastError = (LastError)Marshal.PtrToStructure(ptrLast, typeof(LastError));
                    Marshal.FreeHGlobal(ptrLast);

                    // This one device error code ends the loop without failing. Whatever data was
                    // gathered before it is still passed to the save step.
                    if (lastError.errorCodeFromDevice == (int)LastError.ErrorFromDeviceEnum.archiveFromEndTransAlreadyRead)
                    {
                        data.mode = (byte)EDocument.ModeEnum.getProtocolHeader;
                        isLoop = false;
                        continue;
                    }
                    else
                    {
                        // Any other failure frees the shared buffer here and returns at once. The
                        // free after the loop is then skipped, so the buffer is never freed twice.
                        Marshal.FreeHGlobal(ptr);
                        return -1;
                    }
                }

            }
            while (isLoop);
            Marshal.FreeHGlobal(ptr);

            // This compares the dataType the device returned, not the bmpFrame value that was
            // requested. The method saves only when the two match, and otherwise returns 0 without
            // writing a file.
            if (data.dataType == (byte)EDocument.DataTypeEnum.bmpFrame)
            {
                return Api.saveEDocumentVisualization(rawData.ToString(), filePath);
            }
            return 0;
        }

        /// <summary>
        /// Reads the hub settings into a default structure through a by-reference call. The result
        /// is not checked.
        /// </summary>
        public int testReadEDocumentMfHubSettings()
        {
            MfHUBSettings data = new MfHUBSettings();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readMfHubSettings(ref data);

            return 0;
        }

        /// <summary>
        /// Turns on both the size field and the document-type field and supplies the values that go
        /// with them, then sends everything in one call.
        /// </summary>
        public int testSetEDocumentMfHubSettings()
        {
            MfHUBSettings data = new MfHUBSettings();

            data.isSizeField = (byte)Flag.enabled;                        
            data.isDocumentTypeField = (byte)Flag.enabled;
            data.address = "https://address.com";
            data.size = 10;
            data.eDocumentTypes = (byte)EDocumentTypesFlags.dayReport;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.mfHubSettings(data);

            return 0;
        }

        /// <summary>
        /// Sends one block of certificate data: the text given, at offset 10, inside a declared
        /// total size of 1024. The total and the offset travel in the same structure as the data.
        /// </summary>
        public int testEDocumentCertProgramming()
        {
            EDocumentCert data = new EDocumentCert();
            data.certType = (byte)EDocumentCert.CertTypeEnum.setKey;
            data.totalDataSize = 1024;
            data.dataOffset = 10;
            data.data = "Dane tutaj";


            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.eDocumentCertProgramming(data);

            return 0;
        }

        /// <summary>
        /// Sends the USB modem and external-port identifiers as text, then reads the configuration
        /// back into the same structure. The read overwrites what was sent.
        /// </summary>
        public int testSendUsbConfig()
        {
            USBConfig data = new USBConfig();
            data.action = (byte)USBConfig.ActionEnum.paramSaveChangesAfterVerification;
            data.usbModemPid = "13AB";
            data.usbExtPid = "14AB";
            data.usbModemVid = "15AB";
            data.usbExtVid = "16AB";
            data.usbModemType = 0;
            data.usbExtType = 0;
            data.usbModemInterface = "0";
            data.usbExternInterface = "0";
            data.usbModemProtocol = "0";
            data.usbExternProtocol = "0";

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.sendUsbConfig(data);
            apiWrapper.readUSBConfig(ref data);

            return 0;
        }

        /// <summary>
        /// All date, time and rate fields are passed as strings. The wrapper receives them as text,
        /// not as numbers.
        /// </summary>
        public int testCurrencyChange()
        {
            CurrencyChange data = new CurrencyChange();
            data.year = "22";
            data.month = "13";
            data.day = "11";
            data.hour = "15";
            data.minute = "16";
            data.currencyName = "EUR";
            data.exchangeRate = "4.50";

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.currencyChange(data);

            return 0;
        }
        /// <summary>
        /// Uses the same change data as testCurrencyChange and adds printoutMode set to doNotPrint.
        /// It goes through recountPrintMode instead of currencyChange.
        /// </summary>
        public int testRecountCurrencyMode()
        {
            CurrencyChange data = new CurrencyChange();
            data.year = "22";
            data.month = "13";
            data.day = "11";
            data.hour = "15";
            data.minute = "16";
            data.currencyName = "EUR";
            data.exchangeRate = "4.50";
            data.printoutMode = (byte)CurrencyChange.PrintoutMode.doNotPrint;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.recountPrintMode(data);

            return 0;
        }

        /// <summary>
        /// Reads into a default structure by reference. The result of the call is not checked.
        /// </summary>
        public int testReadSalePossibility()
        {
            SalePossibility data = new SalePossibility();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readSalePossibility(ref data);

            return 0;
        }

        /// <summary>
        /// Same pattern as testReadSalePossibility, applied to the status of the last e-receipt.
        /// </summary>
        public int testReadLastEreceiptStatus()
        {
            EreceiptStatus data = new EreceiptStatus();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readLastEreceiptStatus(ref data);

            return 0;
        }

        /// <summary>
        /// Takes no input structure, and the wrapper's result is not checked.
        /// </summary>
        public int testDisplayMenu()
        {
            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.displayMenu();

            return 0;
        }

        /// <summary>
        /// Asks for 12 lines of paper feed.
        /// </summary>
        public int testPaperEjection()
        {
            PaperEjection data = new PaperEjection();
            data.linesAmount = 12;

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.paperEjection(data);

            return 0;
        }

        /// <summary>
        /// Reads the service lock data by reference into a default structure.
        /// </summary>
        public int testReadServiceLockDate()
        {
            ServiceLock data = new ServiceLock();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readServiceLock(ref data);

            return 0;
        }

        /// <summary>
        /// Sends a DatabaseControl with all fields at their default values.
        /// </summary>
        public int testPrintDatabaseControl()
        {
            DatabaseControl data = new DatabaseControl();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.printDatabaseControl(data);

            return 0;
        }

        /// <summary>
        /// A basic cash receipt with a single item: the receipt is started with the cash-control
        /// flag, one line is added, and it is closed without a payment breakdown. Every receipt
        /// test below follows this start, add and end order.
        /// </summary>
        public int testRCP()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";
            sr.symbolPL = 0;

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Ziemniaki";
            i.unit = "kg";
            i.qtty = "1.234";
            i.ptu = "A";
            // The brutto 247 equals RoundedDiv1000(1234 * 200): 246800 / 1000 is 246 with
            // remainder 800, which is at least 500, so it rounds up to 247.
            i.price = 200;
            i.brutto = 247;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 247;
            // er.total matches the item's brutto of 247, and er.value is 300, which is 53 more
            // than the total.
            er.value = 300;

            ApiWrapper apiWrapper = new ApiWrapper();
            // A start result of -1 counts as failure. check_error then reports the problem and
            // aborts, and the test returns -1 without adding any line.
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            // The result of addItem is not checked. If the line is rejected, the failure only
            // shows up at the end call.
            apiWrapper.addItem(i, 0);
            // A failed end is passed to handle_error. If handle_error recovers and returns 0, the
            // test still returns 0 below.
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The same receipt as testRCP, with sendEReceiptID placed between the item and the end
        /// call. The e-receipt data therefore goes out while the receipt is still open.
        /// </summary>
        public int testERceipt()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Ziemniaki";
            i.unit = "kg";
            i.qtty = "1.234";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 247;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 247;
            er.value = 300;

            EReceipt eReceipt = new EReceipt();
            eReceipt.data = "10";

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.sendEReceiptID(eReceipt);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same flow as testERceipt, but the EReceipt also sets type, the protocol and mode flags,
        /// the protocol and an online send mode before the same sendEReceiptID call.
        /// </summary>
        public int testERceiptEx()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Ziemniaki";
            i.unit = "kg";
            i.qtty = "1.234";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 247;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 247;
            er.value = 300;

            EReceipt eReceiptEx = new EReceipt();
            eReceiptEx.type = (byte)EReceipt.TypeEnum.receiptData;
            eReceiptEx.isProtocol = (byte)EReceipt.FlagProtocol.protocolEnable;
            eReceiptEx.isMode = (byte)EReceipt.FlagProtocol.protocolEnable;
            eReceiptEx.data = "10";
            eReceiptEx.protocol = (byte)EReceipt.ProtocolEnum.lorrerioProtocol;
            eReceiptEx.mode = (byte)EReceipt.ModeEnum.sendDocumentOnline;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.sendEReceiptID(eReceiptEx);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Splits a 200 sale into 100 cash and 100 card. Each amount only counts when its
        /// f-prefixed flag is set to 1.
        /// </summary>
        public int testRCPCardPayment()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            // fItemDescription set to 1 goes together with the itemDescription text set below.
            // testRCPComplete sets the flag to 0 with an empty description.
            i.fItemDescription = 1;
            i.name = "Sok Wieloowocowy";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 200;
            i.itemDescription = "Opis towaru";

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // cash plus card gives 100 + 100 = 200, which equals er.sum.
            er.sum = 200;
            er.fCash = 1;
            er.fCard = 1;
            er.cash = 100;
            er.card = 100;
            er.cardName = "VISA";

            ApiWrapper apiWrapper = new ApiWrapper();

            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Closes a 500 receipt and then prints twelve non-fiscal lines, finishing them with
        /// endPrint. The lines are sent only if the end succeeded or handle_error recovered.
        /// </summary>
        public int testRCPWithNonFiscalPrintAfterEnd()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            EndReceiptWithPaymentMethods2 er = new EndReceiptWithPaymentMethods2();
            // The end record carries an end mode of 3 and a summary flag. testRCPMultiplePayments
            // uses end 1, and testRCPComplete uses 0.
            er.end = 3;
            er.summary = 1;
            er.total = 500;
            er.payment = 500;

            NonFiscalPrintout ni1 = new NonFiscalPrintout();
            // 0xC8 is 200, the same printout number that testNonFiscalPrintout writes in decimal.
            ni1.printOutNumber = 0xC8;
            ni1.lineNumber = 0x01;
            ni1.line1 = "Linia1";

            NonFiscalPrintout ni2 = new NonFiscalPrintout();
            ni2.printOutNumber = 0xC8;
            ni2.lineNumber = 0x01;
            ni2.line1 = "Linia2";

            NonFiscalPrintout ni3 = new NonFiscalPrintout();
            ni3.printOutNumber = 0xC8;
            ni3.lineNumber = 0x01;
            ni3.line1 = "Linia3";

            NonFiscalPrintout ni4 = new NonFiscalPrintout();
            ni4.printOutNumber = 0xC8;
            ni4.lineNumber = 0x01;
            ni4.line1 = "Linia4";

            NonFiscalPrintout ni5 = new NonFiscalPrintout();
            ni5.printOutNumber = 0xC8;
            ni5.lineNumber = 0x01;
            ni5.line1 = "Linia5";

            NonFiscalPrintout ni6 = new NonFiscalPrintout();
            ni6.printOutNumber = 0xC8;
            ni6.lineNumber = 0x01;
            ni6.line1 = "Linia6";

            NonFiscalPrintout ni7 = new NonFiscalPrintout();
            ni7.printOutNumber = 0xC8;
            ni7.lineNumber = 0x01;
            ni7.line1 = "Linia7";

            NonFiscalPrintout ni8 = new NonFiscalPrintout();
            ni8.printOutNumber = 0xC8;
            ni8.lineNumber = 0x01;
            ni8.line1 = "Linia8";

            NonFiscalPrintout ni9 = new NonFiscalPrintout();
            ni9.printOutNumber = 0xC8;
            ni9.lineNumber = 0x01;
            ni9.line1 = "Linia9";

            NonFiscalPrintout ni10 = new NonFiscalPrintout();
            ni10.printOutNumber = 0xC8;
            ni10.lineNumber = 0x01;
            ni10.line1 = "Linia10";

            NonFiscalPrintout ni11 = new NonFiscalPrintout();
            ni11.printOutNumber = 0xC8;
            ni11.lineNumber = 0x01;
            ni11.line1 = "Linia11";

            NonFiscalPrintout ni12 = new NonFiscalPrintout();
            ni12.printOutNumber = 0xC8;
            ni12.lineNumber = 0x01;
            ni12.line1 = "Linia12";

            PrintEnd pe = new PrintEnd();
            pe.end = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endReceiptWithPaymentsMethod2(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            // The twelve lines are sent after the fiscal end call, in order from Linia1 to
            // Linia12. None of their results are checked.
            apiWrapper.addLineNonfiscalPrintout(ni1, 0);
            apiWrapper.addLineNonfiscalPrintout(ni2, 0);
            apiWrapper.addLineNonfiscalPrintout(ni3, 0);
            apiWrapper.addLineNonfiscalPrintout(ni4, 0);
            apiWrapper.addLineNonfiscalPrintout(ni5, 0);
            apiWrapper.addLineNonfiscalPrintout(ni6, 0);
            apiWrapper.addLineNonfiscalPrintout(ni7, 0);
            apiWrapper.addLineNonfiscalPrintout(ni8, 0);
            apiWrapper.addLineNonfiscalPrintout(ni9, 0);
            apiWrapper.addLineNonfiscalPrintout(ni10, 0);
            apiWrapper.addLineNonfiscalPrintout(ni11, 0);
            apiWrapper.addLineNonfiscalPrintout(ni12, 0);
            // pe.end is 0, and this call finishes the printout after the last line.
            apiWrapper.endPrint(pe, 0);

            return 0;
        }

        /// <summary>
        /// Records the payments as separate lines before the end call, instead of inside the end
        /// record.
        /// </summary>
        public int testRCPMultiplePayments()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            Payment p1 = new Payment();
            p1.action = 1;
            p1.name = "Card";
            p1.paymentMethod = (byte)Payment.PaymentMethodEnum.Card;

            p1.value = 200;

            Payment p2 = new Payment();
            p2.action = 1;
            p2.name = "Cheque";
            p2.paymentMethod = (byte)Payment.PaymentMethodEnum.Cheque;

            p2.value = 100;

            Payment p3 = new Payment();
            p3.action = 1;
            p3.name = "Bon";
            p3.paymentMethod = (byte)Payment.PaymentMethodEnum.Bon;

            p3.value = 200;

            EndReceiptWithPaymentMethods2 er = new EndReceiptWithPaymentMethods2();
            er.end = 1;
            // paymentMethodsCount is 3, matching the three addPayment calls below. The payments
            // add up to 200 + 100 + 200 = 500, which equals total and payment.
            er.paymentMethodsCount = 3;
            er.total = 500;
            er.payment = 500;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            // The payments are added after the item and before the end, in the order card, cheque,
            // voucher.
            apiWrapper.addPayment(p1, 0);
            apiWrapper.addPayment(p2, 0);
            apiWrapper.addPayment(p3, 0);

            if (apiWrapper.endReceiptWithPaymentsMethod2(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Puts all four payment kinds into one end record: 100 + 200 + 100 + 100 = 500, which
        /// equals er.sum.
        /// </summary>
        public int testRCPMultiplePaymentsInEnd()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 500;
            er.fCash = 1;
            er.fCard = 1;
            er.fCheque = 1;
            er.fBon = 1;
            er.cash = 100;
            er.card = 200;
            er.cheque = 100;
            er.bon = 100;
            // The names are printed text only. The amounts above are what make up the sum.
            er.cardName = "VISA";
            er.chequeName = "123-456";
            er.bonName = "Bon";

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Starts a receipt, adds two lines and aborts it, so no end call is made.
        /// </summary>
        public int testRCPAbort()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i1 = new Item();
            i1.numberOfLine = 1;
            i1.name = "Woda Gazowana";
            i1.qtty = "1";
            i1.ptu = "A";
            i1.price = 500;
            i1.brutto = 500;

            Item i2 = new Item();
            i2.numberOfLine = 1;
            i2.name = "Paluszki";
            i2.plu = "6543";
            i2.qtty = "1";
            i2.ptu = "A";
            i2.price = 1000;
            i2.brutto = 1000;

            AbortTransaction abort = new AbortTransaction();

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i1, 0);
            apiWrapper.addItem(i2, 0);
            // The abort result is not checked, and the test returns 0 whether or not the device
            // accepted it.
            apiWrapper.abort(abort, 0);

            return 0;
        }

        /// <summary>
        /// Pays 500 cash for a 500 sale and records a container intake of 200 in the same end
        /// record.
        /// </summary>
        public int testRCPWithBailIn()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 500;
            er.fCash = 1;
            er.cash = 500;
            // The intake is only taken into account with its flag set to 1. The amount is kept
            // apart from sum and cash.
            er.fContainerIn = 1;
            er.containerIn = 200;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same as testRCPWithBailIn, but it fills the container-out fields instead of
        /// container-in.
        /// </summary>
        public int testRCPWithBailOut()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 500;
            er.fCash = 1;
            er.cash = 500;
            er.fContainerOut = 100;
            er.containerOut = 200;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Puts a container payout of 200 and an intake of 300 in one end record, next to a 500
        /// cash payment.
        /// </summary>
        public int testRCPWithBail()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 500;
            er.fCash = 1;
            er.cash = 500;
            er.fContainerOut = 1;
            er.containerOut = 200;
            er.fContainerIn = 1;
            er.containerIn = 300;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Combines four payment kinds with both container fields in one 700 sale.
        /// </summary>
        public int testRCPMultiplePaymentsAndBail()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 700;
            i.brutto = 700;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 700;
            er.fCash = 1;
            er.fCard = 1;
            er.fCheque = 1;
            er.fBon = 1;
            er.cash = 100;
            er.card = 200;
            er.cheque = 100;
            er.bon = 100;
            er.fContainerOut = 1;
            er.containerOut = 400;
            // The four payments add up to 100 + 200 + 100 + 100 = 500. The figure 700 − 400 + 200
            // also gives 500.
            er.fContainerIn = 1;
            er.containerIn = 200;
            er.cardName = "VISA";
            er.chequeName = "123-456";
            er.bonName = "Bon";

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The transaction discount is described by d and reaches the device only through the end
        /// record. d itself is never passed to the wrapper.
        /// </summary>
        public int testRCPDiscountPercent()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Sok Wieloowocowy";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 200;

            DiscountOrMarkupToTransaction d = new DiscountOrMarkupToTransaction();
            d.discountType = 1;
            d.discountName = "rabat";
            d.value = 1000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 200;
            er.fCash = 1;
            er.cash = 100;
            // The value and type are copied from d so that the end record matches what d
            // describes.
            er.discount = d.value;
            er.DiscountType = d.discountType;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }
            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Three items: two at rate A for 1000 and 2000, and one at rate B for 1000. An amount
        /// discount is then applied to one rate.
        /// </summary>
        public int testRCPDiscountAmountPTU()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i1 = new Item();
            i1.numberOfLine = 1;
            i1.name = "Sok Wieloowocowy";
            i1.qtty = "2";
            i1.ptu = "A";
            i1.price = 500;
            i1.brutto = 1000;

            Item i2 = new Item();
            i2.numberOfLine = 1;
            i2.name = "Woda gazowana";
            i2.qtty = "2";
            i2.ptu = "A";
            i2.price = 1000;
            i2.brutto = 2000;

            Item i3 = new Item();
            i3.numberOfLine = 1;
            i3.name = "Baton";
            i3.qtty = "1";
            i3.ptu = "B";
            i3.price = 1000;
            i3.brutto = 1000;

            DiscountOrMarkupToPTU d = new DiscountOrMarkupToPTU();
            d.discountType = (byte)DiscountOrMarkupToPTU.DiscountTypeEnum.discountToPTUAmount;
            d.discountNumber = 0;
            d.PTUNumber = 0;
            // sales 3000 equals the two rate-A lines together (1000 + 2000). PTUNumber 0 is the
            // index sent with it.
            d.sales = 3000;
            d.discount = 800;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // 3000 + 1000 − 800 = 3200, which is the closing sum and the cash paid.
            er.sum = 3200;
            er.fCash = 1;
            er.cash = 3200;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i1, 0);
            apiWrapper.addItem(i2, 0);
            apiWrapper.addItem(i3, 0);
            // The rate discount is added after all the items, so every line it applies to is
            // already on the receipt.
            apiWrapper.addDiscountToPTU(d, 0);

            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same items as testRCPDiscountAmountPTU, with a markup in place of the discount.
        /// </summary>
        public int testRCPMarkupAmountPTU()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i1 = new Item();
            i1.numberOfLine = 1;
            i1.name = "Sok Wieloowocowy";
            i1.qtty = "2";
            i1.ptu = "A";
            i1.price = 500;
            i1.brutto = 1000;

            Item i2 = new Item();
            i2.numberOfLine = 1;
            i2.name = "Woda Gazowana";
            i2.qtty = "2";
            i2.ptu = "A";
            i2.price = 1000;
            i2.brutto = 2000;

            Item i3 = new Item();
            i3.numberOfLine = 1;
            i3.name = "Baton";
            i3.qtty = "1";
            i3.ptu = "B";
            i3.price = 1000;
            i3.brutto = 1000;

            DiscountOrMarkupToPTU d = new DiscountOrMarkupToPTU();
            d.discountType = (byte)DiscountOrMarkupToPTU.DiscountTypeEnum.markupToPTUAmount;
            d.discountNumber = 0;
            d.PTUNumber = 0;
            d.sales = 3000;
            d.discount = 1500;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // 3000 + 1000 + 1500 = 5500, which is the sum and the cash.
            er.sum = 5500;
            er.fCash = 1;
            er.cash = 5500;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i1, 0);
            apiWrapper.addItem(i2, 0);
            apiWrapper.addItem(i3, 0);
            apiWrapper.addDiscountToPTU(d, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Adds the same 10000 line twice, with a subtotal discount between the two. The discount's
        /// subtotal therefore covers only the first line.
        /// </summary>
        public int testRCPDiscountSub()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Sok Wieloowocowy";
            i.qtty = "2";
            i.ptu = "A";
            i.price = 5000;
            i.brutto = 10000;

            DiscountOrMarkupToSubtotal d = new DiscountOrMarkupToSubtotal();
            d.discountType = 1;
            d.discountNumber = 0;
            // subtotal 10000 is the first line alone (2 × 5000), the value reached when
            // addDiscountToSubtotal runs.
            d.subtotal = 10000;
            d.discount = 1000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // Two lines of 10000 make 20000. Less the 1000 discount, that gives 19000.
            er.sum = 19000;
            er.fCash = 1;
            er.cash = 19000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.addDiscountToSubtotal(d, 0);
            apiWrapper.addItem(i, 0);

            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// A prepayment with action 0 on a 100000 item. The error control mode is set before the
        /// receipt starts.
        /// </summary>
        public int testRCPWithPrepayment()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telewizor";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 100000;
            i.brutto = 100000;

            Prepayment p = new Prepayment();
            p.action = 0;
            p.itemName = "Telewizor";
            p.ptu = "A";
            p.value = 10000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // sum 110000 is the item's 100000 plus the 10000 prepayment. cash stays at 100000.
            er.sum = 110000;
            er.fCash = 1;
            er.cash = 100000;

            ErrorsControl ec = new ErrorsControl();
            ec.mode = (byte)ErrorsControl.ModeEnum.setAllErrors;

            ApiWrapper apiWrapper = new ApiWrapper();
            // setErrorsControl runs before startReceipt, so its mode is in force for the whole
            // receipt. Its result is not checked.
            apiWrapper.setErrorsControl(ref ec, 0);
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.prepayment(p, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The prepayment with action 0 is followed by one with action 2 for the same value.
        /// </summary>
        public int testRCPWithStornoPrepayment()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telewizor";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 100000;
            i.brutto = 100000;

            Prepayment p1 = new Prepayment();
            p1.action = 0;
            p1.itemName = "Telewizor";
            p1.ptu = "A";
            p1.value = 10000;

            Prepayment p2 = new Prepayment();
            p2.action = 2;
            p2.itemName = "Telewizor";
            p2.ptu = "A";
            p2.value = 10000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // The sum falls back to the item's 100000, the value without the prepayment.
            er.sum = 100000;
            er.fCash = 1;
            er.cash = 100000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.prepayment(p1, 0);
            apiWrapper.prepayment(p2, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Action 1 with a value of 10000 on a 100000 item.
        /// </summary>
        public int testRCPWithSettlementPrepayment()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telewizor";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 100000;
            i.brutto = 100000;

            Prepayment p = new Prepayment();
            p.action = 1;
            p.itemName = "Telewizor";
            p.ptu = "A";
            p.value = 10000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            // sum 90000 is 100000 − 10000. cash is 100000, which is 10000 above the sum.
            er.sum = 90000;
            er.fCash = 1;
            er.cash = 100000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.prepayment(p, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Pairs an action-1 prepayment with a StornoSettlement entry of the same value. The sum
        /// stays at the item's 100000.
        /// </summary>
        public int testRCPWithStornoSettlementPrepayment()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telewizor";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 100000;
            i.brutto = 100000;

            Prepayment p1 = new Prepayment();
            p1.action = 1;
            p1.itemName = "Telewizor";
            p1.ptu = "A";
            p1.value = 10000;

            Prepayment p2 = new Prepayment();
            p2.action = (byte)Prepayment.ActionEnum.StornoSettlement;
            p2.itemName = "Telewizor";
            p2.ptu = "A";
            p2.value = 10000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 100000;
            er.fCash = 1;
            er.cash = 100000;

            ApiWrapper apiWrapper = new ApiWrapper();
            // Unlike the other receipt tests, any non-zero start result counts as failure here,
            // positive values included, not just -1.
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) != 0)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.prepayment(p1, 0);
            apiWrapper.prepayment(p2, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Four items at rates A, B and C, followed by two rate discounts or markups, one after the
        /// other.
        /// </summary>
        public int testRCPMultipleDiscountMarkupPTU()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i1 = new Item();
            i1.numberOfLine = 1;
            i1.name = "Sok Wieloowocowy";
            i1.qtty = "2";
            i1.ptu = "A";
            i1.price = 500;
            i1.brutto = 1000;

            Item i2 = new Item();
            i2.numberOfLine = 1;
            i2.name = "Woda Gazowana";
            i2.qtty = "2";
            i2.ptu = "A";
            i2.price = 1000;
            i2.brutto = 2000;

            Item i3 = new Item();
            i3.numberOfLine = 1;
            i3.name = "Baton";
            i3.plu = "2222";
            i3.qtty = "1";
            i3.ptu = "B";
            i3.price = 1000;
            i3.brutto = 1000;

            Item i4 = new Item();
            i4.numberOfLine = 1;
            i4.name = "Papier";
            i4.qtty = "1";
            i4.ptu = "C";
            i4.price = 1000;
            i4.brutto = 1000;

            // d1 carries sales 3000, which equals the two rate-A lines, with type 4 and PTUNumber
            // 0.
            DiscountOrMarkupToPTU d1 = new DiscountOrMarkupToPTU();
            d1.discountType = 4;
            d1.discountNumber = 0;
            d1.PTUNumber = 0;
            d1.sales = 3000;
            d1.discount = 1500;

            // d2 uses type 1 and PTUNumber 2, and its sales figure of 1000 equals the single
            // rate-C line.
            DiscountOrMarkupToPTU d2 = new DiscountOrMarkupToPTU();
            d2.discountType = 1;
            d2.discountNumber = 0;
            d2.PTUNumber = 2;
            d2.sales = 1000;
            d2.discount = 1000;

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 6400;
            er.fCash = 1;
            er.cash = 6400;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i1, 0);
            apiWrapper.addItem(i2, 0);
            apiWrapper.addItem(i3, 0);
            apiWrapper.addItem(i4, 0);
            apiWrapper.addDiscountToPTU(d1, 0);
            // Both are added after all four items, d1 before d2.
            apiWrapper.addDiscountToPTU(d2, 0);
            if (apiWrapper.endWithPaymentsMethod1(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Adds a container line next to an item, inside the receipt, and closes without a payment
        /// breakdown.
        /// </summary>
        public int testRCPBail()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            BailInReceiptLine b = new BailInReceiptLine();
            b.bailType = 6;
            b.number = 1;
            b.price = 100;
            b.qtty = "1";
            // value 100 is price 100 times qtty 1.
            b.value = 100;


            EndReceipt er = new EndReceipt();
            er.action = 1;
            // total 500 is the item alone. The container line's 100 is not part of it.
            er.total = 500;
            er.value = 500;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.addBailInReceiptLine(b, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// A receipt that holds only a container intake, with no items, so total and value are 0.
        /// </summary>
        public int testBailIn()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            BailIn b = new BailIn();
            b.amount = 100;
            b.qtty = "1";
            b.conteinerNumber = 3;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 0;
            er.value = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addBailIn(b, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        public int testBailInStorno()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            // The storno below takes back one of the two containers: 100 and qtty 1 against 200
            // and qtty 2, both for container 3.
            BailIn b = new BailIn();
            b.amount = 200;
            b.qtty = "2";
            b.conteinerNumber = 3;

            BailInStorno bS = new BailInStorno();
            bS.amount = 100;
            bS.qtty = "1";
            bS.conteinerNumber = 3;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 0;
            er.value = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addBailIn(b, 0);
            // The storno follows the intake on the same container number.
            apiWrapper.addBailInStorno(bS, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The payout counterpart of testBailIn: one container, no items, zero total.
        /// </summary>
        public int testBailOut()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            BailOut b = new BailOut();
            b.amount = 100;
            b.qtty = "1";
            b.conteinerNumber = 3;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 0;
            er.value = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addBailOut(b, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        public int testBailOutStorno()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            BailOut b = new BailOut();
            b.amount = 200;
            b.qtty = "2";
            b.conteinerNumber = 3;

            BailOutStorno bS = new BailOutStorno();
            bS.amount = 100;
            bS.qtty = "1";
            bS.conteinerNumber = 3;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 0;
            er.value = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            // Payout first, then its storno, both for container 3.
            apiWrapper.addBailOut(b, 0);
            apiWrapper.addBailOutStorno(bS, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// One item plus all four container operations on container 3. The total stays at the
        /// item's 500.
        /// </summary>
        public int testBailInReceipt()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Woda Gazowana";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 500;
            i.brutto = 500;

            BailIn bIn = new BailIn();
            bIn.amount = 300;
            bIn.qtty = "3";
            bIn.conteinerNumber = 3;

            BailInStorno bInStorno = new BailInStorno();
            bInStorno.amount = 200;
            bInStorno.qtty = "2";
            bInStorno.conteinerNumber = 3;

            BailOut bOut = new BailOut();
            bOut.amount = 300;
            bOut.qtty = "3";
            bOut.conteinerNumber = 3;

            BailOutStorno bOutStorno = new BailOutStorno();
            bOutStorno.amount = 100;
            bOutStorno.qtty = "1";
            bOutStorno.conteinerNumber = 3;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 500;
            er.value = 500;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            // The order is intake, intake storno, payout, payout storno. Each storno follows the
            // operation it reverses.
            apiWrapper.addBailIn(bIn, 0);
            apiWrapper.addBailInStorno(bInStorno, 0);
            apiWrapper.addBailOut(bOut, 0);
            apiWrapper.addBailOutStorno(bOutStorno, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// A basic invoice: start, one line, then endInvoice. The end record repeats the names
        /// given at the start.
        /// </summary>
        public int testINV()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            EndInvoice endI = new EndInvoice();
            endI.action = 1;
            endI.wordPaid = 0;
            endI.receiverSettings = 1;
            endI.senderSettings = 1;
            endI.code = "54321";
            endI.numberOfLinesFooter = 1;
            endI.paid = "zaplacono";
            // The receiver and sender names are copied from startI, so the start and end records
            // always carry the same names.
            endI.receiverName = startI.receiverName;
            endI.senderName = startI.senderName;
            // payment and total both equal the single line's 50000, and the discount is 0.
            endI.payment = 50000;
            endI.total = 50000;
            endI.discountValue = 0;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endInvoice(endI, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Starts the same invoice, then sends an InvoiceOptions record between the line and the
        /// end. The end then uses an EndReceipt through endInvoiceWithOptions.
        /// </summary>
        public int testINVIgnoreAmountDescription()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            // printoutSummaryOption 1 is the only summary bit set. The tests that follow each set
            // a different single bit in this field or in printoutOption2 or printoutOption3.
            opt.printoutSummaryOption = 1;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";


            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            // invoiceOptions is sent after the item and before the end call. Its result is not
            // checked.
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same as testINVIgnoreAmountDescription except for the summary option bit.
        /// </summary>
        public int testINVIgnoreBrutto()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            // 0x02 sets the second bit of the summary option byte.
            opt.printoutSummaryOption = 0x02;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same invoice flow with the summary option bit 0x04.
        /// </summary>
        public int testINVBoldReceiver()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x04;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same invoice flow with the summary option bit 0x08.
        /// </summary>
        public int testINVBoldSender()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x08;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same invoice flow with the summary option bit 0x10.
        /// </summary>
        public int testINVBoldReceiverNIP()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x10;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Same invoice flow with the summary option bit 0x20. testINVComplete combines this bit
        /// with 0x04, 0x08 and 0x10.
        /// </summary>
        public int testINVBoldSenderNIP()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x20;
            opt.printoutOption2 = 0;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// From here on the summary byte is 0 and single bits move to printoutOption2: 0x01 in this
        /// test.
        /// </summary>
        public int testINVDescriptionOrSymbol()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x01;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x02 of printoutOption2.
        /// </summary>
        public int testINVPositionNumber()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x02;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x04 of printoutOption2.
        /// </summary>
        public int testINVLabelToPayBeforeSettlement()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x04;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x08 of printoutOption2.
        /// </summary>
        public int testINVPennyInWords()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x08;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The only invoice test that takes the sale date from the clock instead of a fixed value,
        /// together with bit 0x10 of printoutOption2.
        /// </summary>
        public int testINVNoSellDateIfSameDate()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            // The "yy", "MM" and "dd" formats give two-digit year, month and day strings. Each
            // comes from a separate DateTime.Now read.
            opt.saleDateYear = DateTime.Now.ToString("yy");
            opt.saleDateMonth = DateTime.Now.ToString("MM");
            opt.saleDateDay = DateTime.Now.ToString("dd");
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x10;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x20 of printoutOption2.
        /// </summary>
        public int testINVNoSenderInformations()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x20;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x40 of printoutOption2.
        /// </summary>
        public int testINVNoDescriptionToPositions()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x40;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptions(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets the top bit 0x80 of printoutOption2 and ends with a four-way payment record through
        /// endInvoiceWithOptionsPaymentMethods.
        /// </summary>
        public int testINVEnablePaymentMethods()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "danenabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x80;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            // 35000 + 5000 + 5000 + 5000 = 50000, which equals er.sum and the line's brutto.
            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 50000;
            er.fCash = 1;
            er.fCard = 1;
            er.fCheque = 1;
            er.fBon = 1;
            er.cash = 35000;
            er.card = 5000;
            er.cheque = 5000;
            er.bon = 5000;
            er.cardName = "VISA";
            er.chequeName = "123-456";
            er.bonName = "Bon";

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptionsPaymentMethods(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// The first test with printoutOption3 set (0x01). Both name options are also cleared to 0
        /// here.
        /// </summary>
        public int testINVNoReceiverInformation()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 0;
            opt.sellerNameOption = 0;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x00;
            opt.printoutOption3 = 0x01;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 50000;
            er.fCash = 1;
            er.cash = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptionsPaymentMethods(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x02 of printoutOption3, with both name options at 0, and ends with a cash-only
        /// payment record.
        /// </summary>
        public int testINVPrintCashPaid()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 0;
            opt.sellerNameOption = 0;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x00;
            opt.printoutOption3 = 0x02;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 50000;
            er.fCash = 1;
            er.cash = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptionsPaymentMethods(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x04 of printoutOption3 with the name options back at 1.
        /// </summary>
        public int testINVIgnoreSenderLabel()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x00;
            opt.printoutOption3 = 0x04;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 50000;
            er.fCash = 1;
            er.cash = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptionsPaymentMethods(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets bit 0x10 of printoutOption3, skipping 0x08.
        /// </summary>
        public int testINVInvoiceVAT()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.line1 = "dane nabywcy";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            opt.printoutSummaryOption = 0x00;
            opt.printoutOption2 = 0x00;
            opt.printoutOption3 = 0x10;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceiptWithPaymentMethods1 er = new EndReceiptWithPaymentMethods1();
            er.sum = 50000;
            er.fCash = 1;
            er.cash = 50000;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startInvoice(startI, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            apiWrapper.invoiceOptions(opt, 0);
            if (apiWrapper.endInvoiceWithOptionsPaymentMethods(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Unlike most tests here, this returns the wrapper's result directly, so the caller sees
        /// whether the report succeeded.
        /// </summary>
        public int testDailyReport()
        {
            DailyReport r = new DailyReport();
            r.cashier = "ALA";
            r.cashNumber = "1234";
            // The date fields are today's date as two-digit strings, the same as in
            // testINVNoSellDateIfSameDate.
            r.year = DateTime.Now.ToString("yy");
            r.month = DateTime.Now.ToString("MM");
            r.day = DateTime.Now.ToString("dd");

            ApiWrapper apiWrapper = new ApiWrapper();
            

            return apiWrapper.dailyReport(r, 0);
        }

        /// <summary>
        /// action is set to presenceOn, and the wrapper's result is passed back to the caller.
        /// </summary>
        public int testCashierLogin()
        {
            Cashier c = new Cashier();
            c.action = (byte)Cashier.ActionEnum.presenceOn;
            c.cashier = "ALA";
            c.cashNumber = "033";

            ApiWrapper apiWrapper = new ApiWrapper();


            return apiWrapper.cashierLogin(c, 0);
        }

        public int testCashierLogoff()
        {
            // Unlike the login test, action is left at its default value, and only the cashier and
            // till number are set.
            Cashier c = new Cashier();

            c.cashier = "ALA";
            c.cashNumber = "033";

            ApiWrapper apiWrapper = new ApiWrapper();


            return apiWrapper.cashierLogoff(c, 0);
        }

        /// <summary>
        /// Runs a whole non-fiscal printout: a start record, five line records and an end record,
        /// all under printout number 200. It returns the end call's result, and the earlier results
        /// are dropped.
        /// </summary>
        public int testNonFiscalPrintout()
        {
            NonFiscalPrintout nfp1, nfp2, nfp3, nfp4, nfp5, nfp6, nfp7;
            nfp1 = new NonFiscalPrintout();
            nfp2 = new NonFiscalPrintout();
            nfp3 = new NonFiscalPrintout();
            nfp4 = new NonFiscalPrintout();
            nfp5 = new NonFiscalPrintout();
            nfp6 = new NonFiscalPrintout();
            nfp7 = new NonFiscalPrintout();

            nfp7.printOutNumber = 200;

            nfp1.printOutNumber = 200;
            nfp2.printOutNumber = 200;
            nfp3.printOutNumber = 200;
            nfp4.printOutNumber = 200;
            nfp5.printOutNumber = 200;
            nfp6.printOutNumber = 200;

            // The five line numbers are 0, 249, 254, 255 and 253, in that order. Only the first
            // two records carry text.
            nfp2.lineNumber = 0;
            nfp3.lineNumber = 249;
            nfp4.lineNumber = 254;
            nfp5.lineNumber = 255;
            nfp6.lineNumber = 253;

            nfp2.line1 = "Wydruk testowy";
            nfp3.line1 = "Wydruk testowy";

            ApiWrapper apiWrapper = new ApiWrapper();

            // nfp1 carries only the printout number. Its line fields stay at their defaults.
            apiWrapper.startNonfiscalPrintout(nfp1, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp2, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp3, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp4, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp5, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp6, 0);
            // nfp7 is used only to close the printout and has the same number, 200.
            return apiWrapper.endNonfiscalPrintout(nfp7, 0);
        }

        /// <summary>
        /// Fills a shift report with ten payment entries and ten entries each for container intake
        /// and payout, then returns the wrapper's result.
        /// </summary>
        public int changeReportWithPayment2()
        {
            ChangeReport2 changej = new ChangeReport2();
            changej.change = "01";
            changej.tillNumber = "09";
            changej.cashier = "Jan Nowak";
            changej.begin = "8:00";
            changej.end = "16:00";
            // paymentMethodsCount 10 matches the ten filled payment slots, each tagged with its
            // own payment type.
            changej.paymentMethodsCount = 10;
            changej.paymentMethod1 = 100000;
            changej.paymentType1 = (byte)ChangeReport2.PaymentTypeEnum.payment;
            changej.paymentMethodName1 = "VISA";
            changej.paymentMethod2 = 200000;
            changej.paymentType2 = (byte)ChangeReport2.PaymentTypeEnum.payment;
            changej.paymentMethodName2 = "DINERS CLUB";
            changej.paymentMethod3 = 300000;
            changej.paymentType3 = (byte)ChangeReport2.PaymentTypeEnum.payment;
            changej.paymentMethodName3 = "MASTERCARD";
            changej.paymentMethod4 = 200000;
            changej.paymentType4 = (byte)ChangeReport2.PaymentTypeEnum.cheque;
            changej.paymentMethodName4 = "123-456";
            changej.paymentMethod5 = 100000;
            changej.paymentType5 = (byte)ChangeReport2.PaymentTypeEnum.cheque;
            changej.paymentMethodName5 = "234-567";
            changej.paymentMethod6 = 300000;
            changej.paymentType6 = (byte)ChangeReport2.PaymentTypeEnum.bon;
            changej.paymentMethodName6 = "Świąteczny";
            changej.paymentMethod7 = 150000;
            changej.paymentType7 = (byte)ChangeReport2.PaymentTypeEnum.bon;
            changej.paymentMethodName7 = "Gwiazdkowy";
            changej.paymentMethod8 = 75000;
            changej.paymentType8 = (byte)ChangeReport2.PaymentTypeEnum.bon;
            changej.paymentMethodName8 = "Okolicznościowy";
            changej.paymentMethod9 = 400000;
            changej.paymentType9 = (byte)ChangeReport2.PaymentTypeEnum.clearing;
            changej.paymentMethodName9 = "Kompensata";
            changej.paymentMethod10 = 500000;
            changej.paymentType10 = (byte)ChangeReport2.PaymentTypeEnum.credit;
            changej.paymentMethodName10 = "Kredyt";
            changej.income = 12345680;
            changej.outcome = 93920;
            changej.cash = 150019;
            changej.tillStatus = 123456;
            changej.payment = 4500;
            changej.payout = 34550;
            // bailInCount and bailOutCount are both 10, matching the ten numbered slots filled in
            // each group.
            changej.bailInCount = 10;
            changej.bailInSum = 4530;
            changej.bailIn1 = 10;
            changej.bailInName1 = "1";
            changej.bailIn2 = 20;
            changej.bailInName2 = "2";
            changej.bailIn3 = 30;
            changej.bailInName3 = "3";
            changej.bailIn4 = 40;
            changej.bailInName4 = "4";
            changej.bailIn5 = 50;
            changej.bailInName5 = "5";
            changej.bailIn6 = 60;
            changej.bailInName6 = "1234567890";
            changej.bailIn7 = 70;
            changej.bailInName7 = "7";
            changej.bailIn8 = 80;
            changej.bailInName8 = "8";
            changej.bailIn9 = 90;
            changej.bailInName9 = "9";
            changej.bailIn10 = 100;
            changej.bailInName10 = "10";
            changej.bailOutCount = 10;
            changej.bailOutSum = 34520;
            changej.bailOut1 = 20;
            changej.bailOutName1 = "11";
            changej.bailOut2 = 40;
            changej.bailOutName2 = "12";
            changej.bailOut3 = 60;
            changej.bailOutName3 = "13";
            changej.bailOut4 = 80;
            changej.bailOutName4 = "14";
            changej.bailOut5 = 100;
            changej.bailOutName5 = "15";
            changej.bailOut6 = 120;
            changej.bailOutName6 = "16";
            changej.bailOut7 = 140;
            changej.bailOutName7 = "17";
            changej.bailOut8 = 160;
            changej.bailOutName8 = "18";
            changej.bailOut9 = 180;
            changej.bailOutName9 = "19";
            changej.bailOut10 = 200;
            changej.bailOutName10 = "20";
            changej.receiptCount = "123";
            changej.receiptAbortCount = "5";
            changej.stornoCount = "15";

            ApiWrapper apiWrapper = new ApiWrapper();

            return apiWrapper.changeReportWithPayments2(changej, 0);

        }

        /// <summary>
        /// Sends the short shift report: a type byte, shift, cashier and till number. The result is
        /// returned.
        /// </summary>
        public int changeReportWithoutPayment()
        {
            ChangeReport changeWoPay = new ChangeReport();

            changeWoPay.type = 0x17;
            changeWoPay.change = "ZMIANA";
            changeWoPay.cashier = "ALA";
            changeWoPay.cashNumber = "1234";

            ApiWrapper apiWrapper = new ApiWrapper();

            return apiWrapper.changeReportWithoutPayments(changeWoPay, 0);
        }

        /// <summary>
        /// Sends the longer ChangeReport, with three cards, two cheques and two vouchers. The begin
        /// and end times are given as text.
        /// </summary>
        public int changeReportWithPayment()
        {
            ChangeReport changeWithPay = new ChangeReport();

            changeWithPay.change = "01";
            changeWithPay.cashier = "003";
            changeWithPay.cardName1 = "VISA";
            changeWithPay.cardName2 = "EUROCARD";
            changeWithPay.cardName3 = "PBK";
            changeWithPay.chequeName1 = "123-456";
            changeWithPay.chequeName2 = "789-012";
            changeWithPay.bonName1 = "Gwiazdkowy";
            changeWithPay.bonName2 = "Świąteczny";
            changeWithPay.begin = "19-09-18 06:00";
            changeWithPay.end = "19-09-18 14:00";
            changeWithPay.income = 1234500;
            changeWithPay.cash = 234500;
            changeWithPay.card1 = 100000;
            changeWithPay.card2 = 200000;
            changeWithPay.card3 = 250000;
            changeWithPay.cheque1 = 1000;
            changeWithPay.cheque2 = 1500;
            changeWithPay.bon1 = 10000;
            changeWithPay.bon2 = 15000;
            changeWithPay.cashState = 9876500;
            changeWithPay.containersIn = 6500;
            changeWithPay.containersOut = 5600;
            changeWithPay.receiptQuantity = "123";
            changeWithPay.abortQuantity = "23";
            changeWithPay.stornoQuantity = "32";

            ApiWrapper apiWrapper = new ApiWrapper();

            return apiWrapper.changeReportWithPayments(changeWithPay, 0);

        }

        /// <summary>
        /// Passes cashier and till number and returns the wrapper's result.
        /// </summary>
        public int testChashState()
        {
            CashState cs = new CashState();
            cs.cashier = "ALA";
            cs.cashNumber = "1234";

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.cashState(cs, 0);
        }

        /// <summary>
        /// Builds one ReceiptComplete holding a start record, items, transaction, subtotal and rate
        /// discounts, container lines, three kinds of end record and non-fiscal lines. The whole
        /// receipt is sent in a single wrapper call.
        /// </summary>
        public int testRCPComplete()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";
            sr.symbolPL = 0;

            Item item1 = new Item();
            item1.numberOfLine = 1;
            item1.name = "soczek";
            item1.qtty = "2";
            item1.ptu = "A";
            item1.price = 200;
            // Each item is 2 × 200 = 400, so the two lines come to 800, which is the total used by
            // the end records.
            item1.brutto = 400;
            item1.discountType = 0;
            item1.discountDescription = 0;
            item1.fItemDescription = 0;
            item1.plu = "";
            item1.discount = 0;
            item1.discountName = "";
            item1.itemDescription = "";

            Item item2 = new Item();
            item2.numberOfLine = 1;
            item2.name = "Ziemniaki1234";
            item2.qtty = "2";
            item2.ptu = "A";
            item2.price = 200;
            item2.brutto = 400;
            item2.discount = 0;
            item2.discountType = 0;
            item2.discountDescription = 0;
            item2.fItemDescription = 0;
            item2.plu = "";
            item2.discountName = "";
            item2.itemDescription = "";


            // d1 and d2 differ only in discountType (1 and 0). Both have value 100.
            DiscountOrMarkupToTransaction d1 = new DiscountOrMarkupToTransaction();
            d1.discountType = 1;
            d1.value = 100;
            d1.discountName = "obniżka";

            DiscountOrMarkupToTransaction d2 = new DiscountOrMarkupToTransaction();
            d2.discountType = 0;
            d2.value = 100;
            d2.discountName = "obniżka";

            EndReceipt er = new EndReceipt();
            er.total = 800;
            er.value = 700;

            EndReceiptWithPaymentMethods1 erp1 = new EndReceiptWithPaymentMethods1();
            erp1.sum = 800;
            erp1.fCash = 1;
            erp1.cash = 900;
            // With d1 type 1, d2 type 0 and equal values 100, every part of the test is false
            // (false || false || false). The discount is therefore not copied into erp1, and erp1
            // keeps its default discount.
            if (d1.discountType == 0 || d2.discountType != 0 || d1.value != d2.value)
            {
                erp1.discount = d1.value;
                erp1.DiscountType = d1.discountType;
            }

            EndReceiptWithPaymentMethods2 erp2 = new EndReceiptWithPaymentMethods2();
            erp2.total = 800;
            erp2.end = 0;
            // The same test as above gives the same false result, so erp2's discount fields stay
            // at their defaults as well.
            if (d1.discountType == 0 || d2.discountType != 0 || d1.value != d2.value)
            {
                erp2.discount = d1.value;
                erp2.discountType = d1.discountType;
            }

            NonFiscalPrintout fp1 = new NonFiscalPrintout();
            fp1.printOutNumber = 200;
            fp1.lineNumber = 1;
            fp1.line1 = "Linia1";

            NonFiscalPrintout fp2 = new NonFiscalPrintout();
            fp2.printOutNumber = 200;
            fp2.lineNumber = 1;
            fp2.line1 = "Linia2";

            NonFiscalPrintout fp3 = new NonFiscalPrintout();
            fp3.printOutNumber = 200;
            fp3.lineNumber = 1;
            fp3.line1 = "Linia3";

            NonFiscalPrintout fp4 = new NonFiscalPrintout();
            fp4.printOutNumber = 200;
            fp4.lineNumber = 1;
            fp4.line1 = "Linia4";

            DiscountOrMarkupToSubtotal ds = new DiscountOrMarkupToSubtotal();
            ds.discountNumber = 1;
            // subtotal 400 equals the first item alone, and discountSubtotalPos is set to 1 below.
            ds.subtotal = 400;
            ds.discountType = 1;
            ds.discount = 1000;
            ds.discountDescription = "obnizka";

            DiscountOrMarkupToPTU dp1 = new DiscountOrMarkupToPTU();
            dp1.discountType = 4;
            dp1.discountNumber = 0;
            dp1.PTUNumber = 0;
            dp1.sales = 760;
            dp1.discount = 100;

            DiscountOrMarkupToPTU dp2 = new DiscountOrMarkupToPTU();
            dp2.discountType = 3;
            dp2.discountNumber = 0;
            dp2.PTUNumber = 0;
            // dp2's sales of 860 equals dp1's 760 plus dp1's 100.
            dp2.sales = 860;
            dp2.discount = 60;

            BailIn bIn = new BailIn();
            bIn.amount = 200;
            bIn.qtty = "2";
            bIn.conteinerNumber = 2;

            BailOut bOut = new BailOut();
            bOut.amount = 300;
            bOut.qtty = "3";
            bOut.conteinerNumber = 3;

            ReceiptComplete rc = new ReceiptComplete();
            // setting() is called before any of the indexed assignments below, which write into
            // rc's item, discount, bail and printout slots.
            rc.setting();
            rc.discountSubtotalPos = 1;
            rc.discountOrMarkupToTransaction[0] = d1;
            rc.discountOrMarkupToTransaction[1] = d2;
            rc.discountOrMarkupToSubtotal = ds;
            rc.discountOrMarkupToPTU[0] = dp1;
            rc.discountOrMarkupToPTU[1] = dp2;
            // bailInCount, bailOutCount, itemCount and nonFicalPrintoutCount are 1, 1, 2 and 4,
            // matching the number of entries filled in each array below.
            rc.bailInCount = 1;
            rc.bailOutCount = 1;
            rc.bailIn[0] = bIn;
            rc.bailOut[0] = bOut;
            rc.itemCount = 2;
            rc.nonFicalPrintoutCount = 4;
            // fEnd is 2, while all three end records (er, erp1, erp2) are still attached to rc.
            rc.fEnd = 2;
            rc.item[0] = item1;
            rc.item[1] = item2;
            rc.endReceipt = er;
            rc.endReceipt1 = erp1;
            rc.endReceipt2 = erp2;
            rc.startReceipt = sr;
            rc.nonFiscalPrintout[0] = fp1;
            rc.nonFiscalPrintout[1] = fp2;
            rc.nonFiscalPrintout[2] = fp3;
            rc.nonFiscalPrintout[3] = fp4;

            ApiWrapper apiWrapper = new ApiWrapper();

            // The single call passes everything gathered in rc, and its result is returned.
            return apiWrapper.receiptComplete(rc, 0);
        }

        /// <summary>
        /// Sends a raw packet through a direct ioctl and copies the reply back into the local
        /// packet. It returns 1 on success and 0 on failure, the opposite of the -1/0 convention
        /// used elsewhere.
        /// </summary>
        public int testSendPacket()
        {
            Packet packet = new Packet();
            packet.isCrc = (byte)Packet.FlagIsCRC.crcEnabled;
            packet.packetSend = " 0;0?l";

            IntPtr ptrPacket = Marshal.AllocHGlobal(Marshal.SizeOf(packet));

            Marshal.StructureToPtr(packet, ptrPacket, false);
            // Only a result of exactly -1 counts as failure here. Any other value leads to the
            // read-back.
            if (Api.ndrv_ioctrl((int)Api.ID.NDRV_SEND_PACKET, ptrPacket, Marshal.SizeOf(packet), 0) != -1)
            {
                packet = (Packet)Marshal.PtrToStructure(ptrPacket, typeof(Packet));
            }
            else
            {
                Marshal.FreeHGlobal(ptrPacket);
                // The buffer is freed before this early return, so both paths release it exactly
                // once.
                return 0;
            }
            Marshal.FreeHGlobal(ptrPacket);
            return 1;
        }

        /// <summary>
        /// Builds an InvoiceComplete from start, line, end, options and an end-with-options record,
        /// then sends it in a single call.
        /// </summary>
        public int testINVComplete()
        {
            StartInvoice startI = new StartInvoice();
            startI.additionalCopy = 255;
            startI.numberOfLinesReceiverData = 1;
            startI.sign = 0x01;
            startI.invoiceNumber = 0x7B;
            startI.NIP = "1234567890";
            startI.systemNumber = "123456";
            startI.originalAndCpy = 0x2;
            startI.receiverName = "Jan";
            startI.senderName = "Jakub";
            startI.buyerName = "Artur";
            startI.invoiceNumber = 0x7B;
            startI.line1 = "dane nabywcy";
            startI.line2 = "";
            startI.line3 = "";
            startI.line4 = "";
            startI.line5 = "";
            startI.line6 = "";
            startI.line7 = "";
            startI.line8 = "";
            // originalAndCpy was set to 0x2 above and is set again here to 0. The later value, 0,
            // is what goes out.
            startI.originalAndCpy = 0;
            startI.paymentDate = "12-12-12";
            startI.paymentMethod = "kot";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Telefon";
            i.qtty = "1";
            i.ptu = "A";
            i.price = 50000;
            i.brutto = 50000;

            EndInvoice endI = new EndInvoice();
            endI.action = 1;
            endI.wordPaid = 0;
            endI.receiverSettings = 1;
            endI.senderSettings = 1;
            endI.code = "54321";
            endI.numberOfLinesFooter = 1;
            endI.paid = "zapłacono";
            endI.receiverName = startI.receiverName;
            endI.senderName = startI.senderName;
            endI.payment = 50000;
            endI.total = 50000;
            endI.discountValue = 0;

            InvoiceOptions opt = new InvoiceOptions();
            opt.additionalCopies = 255;
            opt.buyerNameOption = 1;
            opt.sellerNameOption = 1;
            opt.saleDateYear = "19";
            opt.saleDateMonth = "09";
            opt.saleDateDay = "16";
            opt.isPaid = 0;
            // 0x3C is 0x04 + 0x08 + 0x10 + 0x20 = 60, the four bits the single-bit invoice tests
            // set one at a time.
            opt.printoutSummaryOption = 0x3C;
            opt.printoutOption2 = 0x00;
            opt.printoutOption3 = 0;
            opt.buyerIDType = 0;
            opt.systemNumber = "12345";
            opt.buyerName = "Artur";

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 50000;
            er.value = 50000;

            InvoiceComplete ic = new InvoiceComplete();
            ic.setting();
            // setting() runs before the fields are assigned. fInvoiceOptions is 0 even though
            // invoiceOptions and endInvoiceWOpt are filled in.
            ic.fInvoiceOptions = 0;
            ic.endInvoice = endI;
            ic.endInvoiceWOpt = er;
            ic.item[0] = i;
            ic.invoiceOptions = opt;
            ic.startInvoice = startI;
            ic.itemCount = 1;

            ApiWrapper apiWrapper = new ApiWrapper();

            return apiWrapper.invoiceComplete(ic, 0);
        }

        /// <summary>
        /// Sends the tax rate table through a direct ioctl and returns its raw result.
        /// </summary>
        public int setPTU()
        {
            PTU ptu = new PTU();
            // numberOfRates is 4, matching the four rate fields A to D set below.
            ptu.numberOfRates = 4;
            ptu.A = 23;
            ptu.B = 8;
            ptu.C = 5;
            ptu.D = 0;
            ptu.cashier = "Adam";
            ptu.cashNumber = "K01";

            IntPtr ptrPTU = Marshal.AllocHGlobal(Marshal.SizeOf(ptu));

            Marshal.StructureToPtr(ptu, ptrPTU, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_SET_PTU, ptrPTU, Marshal.SizeOf(ptu), 0);
            // The result is saved before the buffer is freed, so the value returned does not
            // depend on memory that has already been released.
            Marshal.FreeHGlobal(ptrPTU);
            return result;
        }

        /// <summary>
        /// Same direct-ioctl pattern as setPTU: marshal, call, free, then return the saved result.
        /// </summary>
        public int sendBuyerID()
        {
            BuyerID id = new BuyerID();
            id.id = "123-123-12-12";
            IntPtr ptrBuyer = Marshal.AllocHGlobal(Marshal.SizeOf(id));

            Marshal.StructureToPtr(id, ptrBuyer, false);
            int result = Api.ndrv_ioctrl((int)Api.ID.NDRV_RCP_BUYER_ID, ptrBuyer, Marshal.SizeOf(id), 0);
            Marshal.FreeHGlobal(ptrBuyer);
            return result;
        }

        /// <summary>
        /// Passes the amount and returns the wrapper's result. testCashOut differs only in the
        /// wrapper method it calls.
        /// </summary>
        public int testCashIn()
        {
            CashInOut cash = new CashInOut();
            cash.cash = 100000;

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.cashIn(cash, 0);
        }

        public int testCashOut()
        {
            CashInOut cash = new CashInOut();
            cash.cash = 100000;

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.cashOut(cash, 0);
        }

        /// <summary>
        /// The second argument 1 is the only difference from lastRCPCashInfo, which passes 0. The
        /// status read back is not used, and 0 is returned.
        /// </summary>
        public int lastINVCashInfo()
        {
            ReadSTATUS rs = new ReadSTATUS();
            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.checkStatus(ref rs, 1);
            return 0;
        }

        public int lastRCPCashInfo()
        {
            ReadSTATUS rs = new ReadSTATUS();
            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.checkStatus(ref rs, 0);
            return 0;
        }

        
        /// <summary>
        /// Uses checkStatusP instead of checkStatus and also discards what is read.
        /// </summary>
        public int status()
        {
            ReadSTATUS st = new ReadSTATUS();
            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.checkStatusP(ref st);
            return 0;
        }


        /// <summary>
        /// The same receipt as testRCP, except that total is 246.
        /// </summary>
        public int testRCPWithError1()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Ziemniaki";
            i.unit = "kg";
            i.qtty = "1.234";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 247;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            // 246 is what plain truncation of 246800 / 1000 gives, one below the rounded brutto of
            // 247 on the line.
            er.total = 246;
            er.value = 300;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }

            apiWrapper.addItem(i, 0);
            if (apiWrapper.endWithoutPaymentsMethod(er, 0) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// Identical to testRCPWithError1, except that the end call passes NFLAGS_CHECK_LAST_ERROR
        /// instead of 0 as its flags. The total of 246 is one less than the item's 247 in both.
        /// </summary>
        public int testRCPWithError2()
        {
            StartReceipt sr = new StartReceipt();
            sr.numberOfLines = 0;
            sr.id = "1234567890";

            Item i = new Item();
            i.numberOfLine = 1;
            i.name = "Ziemniaki";
            i.unit = "kg";
            i.qtty = "1.234";
            i.ptu = "A";
            i.price = 200;
            i.brutto = 247;

            EndReceipt er = new EndReceipt();
            er.action = 1;
            er.total = 246;
            er.value = 300;

            ApiWrapper apiWrapper = new ApiWrapper();
            if (apiWrapper.startReceipt(sr, (int)Api.ID.NFLAGS_CASH_CONTROL) == -1)
            {
                check_error();
                return -1;
            }
            apiWrapper.addItem(i, 0);

            if (apiWrapper.endWithoutPaymentsMethod(er, (int)Api.ID.NFLAGS_CHECK_LAST_ERROR) == -1)
            {
                if (handle_error() == -1)
                    return -1;
            }

            return 0;
        }

        /// <summary>
        /// Asks for sales receipts from protected memory with a range of "0" to "0", given as text,
        /// and returns the result.
        /// </summary>
        public int testPrintoutFromPM()
        {
            PrintoutFromPM printoutFromPM = new PrintoutFromPM();
            printoutFromPM.type = (byte)PrintoutFromPM.TypeEnum.receipts;
            printoutFromPM.printoutFilter = (byte)PrintoutFromPM.PrintoutFilterEnum.sales;
            printoutFromPM.rangeFrom = "0";
            printoutFromPM.rangeTo = "0";

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.printoutFromPM(printoutFromPM, 0);
        }

        /// <summary>
        /// Sets the setAllErrors mode, the same call testRCPWithPrepayment makes before its
        /// receipt, and returns its result.
        /// </summary>
        public int testErrorsControl()
        {
            ErrorsControl ec = new ErrorsControl();
            ec.mode = (byte)ErrorsControl.ModeEnum.setAllErrors;

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.setErrorsControl(ref ec, 0);
        }

        public int testReadRepositoryInfo()
        {
            RepositoryINFO ri = new RepositoryINFO();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readRepositoryInfo(ref ri);
        }
        /// <summary>
        /// Sends a default AbortTransaction and returns the result, without checking whether a
        /// transaction is open.
        /// </summary>
        public int abortTransaction()
        {
            AbortTransaction abort = new AbortTransaction();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.abort(abort, 0);
        }

        /// <summary>
        /// Programs image slot 1 from a bitmap path two levels above the working directory.
        /// </summary>
        public int programBMP()
        {
            IMG img = new IMG();
            img.imgId = 1;
            img.bmpPath = "..\\..\\LorrerioBW.bmp";

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.programBMP(img);
        }

        /// <summary>
        /// Each Read method below sends one infoType number together with its own result structure.
        /// The number is set explicitly and is not derived from the method name.
        /// </summary>
        public int ReadGeneralDeviceInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 0;

            DeviceGeneralInfo i1 = new DeviceGeneralInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDeviceGeneralInfo(infoType, ref i1);
        }

        public int ReadDetailedForFMInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 1;

            DetailedForFMInfo i1 = new DetailedForFMInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDetailedForFMInfo(infoType, ref i1);
        }

        public int ReadDetailedAboutPower()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 2;

            DetailedAboutPower i1 = new DetailedAboutPower();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDetailedAboutPower(infoType, ref i1);
        }

        public int ReadPrintoutStatusInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 3;

            PrintoutStatusInfo i1 = new PrintoutStatusInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readPrintoutStatusInfo(infoType, ref i1);
        }

        public int ReadDrawerState()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 4;

            DrawerState i1 = new DrawerState();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDrawerState(infoType, ref i1);
        }

        public int ReadCacheInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 5;

            CacheInfo i1 = new CacheInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readCacheInfo(infoType, ref i1);
        }

        public int ReadStateOfGoodsBase()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 6;

            StateOfGoodsBase i1 = new StateOfGoodsBase();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readStateOfGoodsBase(infoType, ref i1);
        }

        public int ReadDeviceFMInfoVersion3()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 7;

            DeviceFMInfoVersion3 i1 = new DeviceFMInfoVersion3();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDeviceFMInfoVersion3(infoType, ref i1);
        }

        /// <summary>
        /// This version 2 read sends 10, while ReadDeviceInfoVersion4 below sends 8.
        /// </summary>
        public int ReadDeviceFMInfoVersion2()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 10;

            DeviceFMInfoVersion2 i1 = new DeviceFMInfoVersion2();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDeviceFMInfoVersion2(infoType, ref i1);
        }

        public int ReadDeviceInfoVersion4()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 8;

            DeviceFMInfoVersion4 i1 = new DeviceFMInfoVersion4();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readDeviceInfoVersion4(infoType, ref i1);
        }

        /// <summary>
        /// Sends infoType 20, the highest number used in this class.
        /// </summary>
        public int ReadPowerSupplyInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 20;

            PowerSupplyInfo i1 = new PowerSupplyInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readPowerSupplyInfo(infoType, ref i1);
        }

        public int ReadFiscalizationInfo()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 11;

            FiscalizationInfo i1 = new FiscalizationInfo();

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readFiscalizationInfo(infoType, ref i1);
        }

        /// <summary>
        /// The request type is set on the ServerInfo structure itself. There is no separate
        /// InfoType here.
        /// </summary>
        public int ReadServerInfo()
        {
            ServerInfo i1 = new ServerInfo();
            i1.type = 0x01;

            

            ApiWrapper apiWrapper = new ApiWrapper();
            return apiWrapper.readServerInfo(ref i1);
        }

        /// <summary>
        /// Reads the record count through infoType 8, sets the range from 1 to that count, reads
        /// one record per number, and builds text lines that name each record type.
        /// </summary>
        public int ReadFiscalMemoryRecordsByNumber()
        {
            InfoType infoType = new InfoType();
            infoType.infoType = 8;

            DeviceFMInfoVersion4 i1 = new DeviceFMInfoVersion4();

            ApiWrapper apiWrapper = new ApiWrapper();
            apiWrapper.readDeviceInfoVersion4(infoType, ref i1);

            FiscalMemoryRecords FMRec = new FiscalMemoryRecords();
            FMRec.startNumber = 1;
            // endNumber comes from the device's numberOfRecords, so the range always ends at the
            // device's last record.
            FMRec.endNumber = i1.numberOfRecords;
            apiWrapper.setStartEndEVentNr(FMRec);

            FMReadRecord FMRRec = new FMReadRecord();

            // Maps record IDs to Polish descriptions, from 1 to 49 with gaps, plus 0x7FFF. An ID
            // missing from this table is looked up with TryGetValue below.
            Dictionary<int, string> recordJPKNumber = new Dictionary<int, string>
            {
                { 1, "Raport dobowy" },
                { 2, "Zerowanie RAM" },
                { 3, "Zerowanie bazy towarów" },
                { 4, "Stawki VAT" },
                { 7, "Reset" },
                { 11, "Ustawienie zmiany waluty" },
                { 12, "Zmiana waluty" },
                { 16, "Dane producenta" },
                { 17, "Fiskalizacja" },
                { 18, "Zakończenie trybu fiskalnego" },
                { 19, "Dane aplikacji" },
                { 20, "Paragon" },
                { 21, "Anulowanie paragonu" },
                { 22, "Faktura" },
                { 23, "Anulowanie faktury" },
                { 24, "Tablica stawek zniżek" },
                { 25, "Tablica grup zniżek" },
                { 26, "Rozliczenie zniżek" },
                { 27, "Zmiana daty/ czasu" },
                { 28, "Adres serwera repozytorium" },
                { 29, "Interwencja serwisowa" },
                { 30, "Zmiana pamięci chronionej" },
                { 31, "Adres serwera aktualizacji aplikacji" },
                { 32, "Klucz" },
                { 33, "Błąd pamięci chronionej" },
                { 34, "Awaria zasilania" },
                { 35, "Blokada sprzedaży" },
                { 36, "Błąd aktualizacji aplikacji" },
                { 37, "Błąd licznika wydruków" },
                { 38, "Dane aplikacji pamięci fiskalnej" },
                { 39, "Zmiana aplikacji" },
                { 40, "Przegląd serwisowy" },
                { 41, "Tryb ONLINE aktywny" },
                { 42, "Tryb ONLINE nieaktywny" },
                { 43, "Klucz publiczny kasy" },
                { 44, "Certyfikat repozytorium" },
                { 45, "Odblokowanie sprzedaży" },
                { 46, "Adres punktu sprzedaży" },
                { 47, "Parametr ogólny" },
                { 48, "Nagłówek wydruków" },
                { 49, "Certyfikat SSL" },
                { 0x7FFF, "zapis unieważniony(nie zawiera danych)" }
            };


            var FMData = new List<string>();
            // The loop runs from startNumber − 1 up to but not including endNumber. With start 1
            // and end N, it makes exactly N reads. readFMRecord gets no index, so each read
            // depends on the range set by setStartEndEVentNr.
            for (int i = FMRec.startNumber - 1; i < FMRec.endNumber; i++)
            {
                FMRRec = new FMReadRecord();
                apiWrapper.readFMRecord(ref FMRRec);
                // Records with recordNumber 0 are skipped and not stored.
                if (FMRRec.recordNumber != 0)
                {
                    // The fields are joined with '/' as the separator. Only the first two split
                    // pieces are read later, so a '/' inside the data text cannot shift them.
                    string fdp = FMRRec.recordNumber.ToString() + "/" + FMRRec.recordID.ToString() + "/" + FMRRec.data;
                    FMData.Add(fdp);
                }

            }

            string Output = "";
            foreach(var FM in FMData)
            {
                string[] fmd = FM.Split('/');
                string description;
                // TryGetValue turns an unknown ID into a fixed message instead of throwing, unlike
                // the by-date method, which uses the plain indexer.
                Output += "JPK_ID = " + fmd[0] + "|docType = " + (!recordJPKNumber.TryGetValue(Convert.ToInt32(fmd[1]), out description) ? "Brak określonego klucza!" : description);
            }


            return 1;
        }

        /// <summary>
        /// Reads records within a date range until the device returns one with recordNumber 0, then
        /// names each stored record's type.
        /// </summary>
        public int ReadFiscalMemoryRecordsByDate()
        {
            ApiWrapper apiWrapper = new ApiWrapper();
            FiscalMemoryRecords FMRec = new FiscalMemoryRecords();
            FMRec.startDate = "2020-04-21";
            FMRec.endDate = "2020-04-22";
            apiWrapper.setStartEndEVentDate(FMRec);

            FMReadRecord FMRRec = new FMReadRecord();

            Dictionary<int, string> recordJPKNumber = new Dictionary<int, string>
            {
                { 1, "Raport dobowy" },
                { 2, "Zerowanie RAM" },
                { 3, "Zerowanie bazy towarów" },
                { 4, "Stawki VAT" },
                { 7, "Reset" },
                { 11, "Ustawienie zmiany waluty" },
                { 12, "Zmiana waluty" },
                { 16, "Dane producenta" },
                { 17, "Fiskalizacja" },
                { 18, "Zakończenie trybu fiskalnego" },
                { 19, "Dane aplikacji" },
                { 20, "Paragon" },
                { 21, "Anulowanie paragonu" },
                { 22, "Faktura" },
                { 23, "Anulowanie faktury" },
                { 24, "Tablica stawek zniżek" },
                { 25, "Tablica grup zniżek" },
                { 26, "Rozliczenie zniżek" },
                { 27, "Zmiana daty/ czasu" },
                { 28, "Adres serwera repozytorium" },
                { 29, "Interwencja serwisowa" },
                { 30, "Zmiana pamięci chronionej" },
                { 31, "Adres serwera aktualizacji aplikacji" },
                { 32, "Klucz" },
                { 33, "Błąd pamięci chronionej" },
                { 34, "Awaria zasilania" },
                { 35, "Blokada sprzedaży" },
                { 36, "Błąd aktualizacji aplikacji" },
                { 37, "Błąd licznika wydruków" },
                { 38, "Dane aplikacji pamięci fiskalnej" },
                { 39, "Zmiana aplikacji" },
                { 40, "Przegląd serwisowy" },
                { 41, "Tryb ONLINE aktywny" },
                { 42, "Tryb ONLINE nieaktywny" },
                { 43, "Klucz publiczny kasy" },
                { 44, "Certyfikat repozytorium" },
                { 45, "Odblokowanie sprzedaży" },
                { 46, "Adres punktu sprzedaży" },
                { 47, "Parametr ogólny" },
                { 48, "Nagłówek wydruków" },
                { 49, "Certyfikat SSL" },
                { 0x7FFF, "zapis unieważniony(nie zawiera danych)" }
            };


            var FMData = new List<string>();
            // The do-while adds the record before testing it, so the ending record with number 0
            // is always stored too.
            do
            {
                FMRRec = new FMReadRecord();
                apiWrapper.readFMRecord(ref FMRRec);
                string fdp = FMRRec.recordNumber.ToString() + "/" + FMRRec.recordID.ToString() + "/" + FMRRec.data;
                FMData.Add(fdp);
            } while (FMRRec.recordNumber != 0);
            // Removes that last entry, which is the record that ended the loop. At least one read
            // always happens, so the list is never empty here.
            FMData.RemoveAt(FMData.Count - 1);
            string Output = "";
            foreach (var FM in FMData)
            {
                string[] fmd = FM.Split('/');

                // The indexer throws KeyNotFoundException for an ID that is not in the table.
                Output += "JPK_ID = " + fmd[0] + "|docType = " + recordJPKNumber[Convert.ToInt32(fmd[1])];
            }
            return 0;
        }

        /// <summary>
        /// Walks protected-memory documents by JPK_ID from 0 up to the count reported by
        /// readPMInfo. For each ID it collects the header part and then names each document type.
        /// </summary>
        public int ReadProtectedMemoryRecords()
        {
            ApiWrapper apiWrapper = new ApiWrapper();
            PM pm = new PM();
            // pm.JPKID sets the loop bound. If it is 0 or less, no document is read and the output
            // stays empty.
            apiWrapper.readPMInfo(ref pm);

            JPKDocRequest jpkDocRequest = new JPKDocRequest();
            jpkDocRequest.state = 0;
            jpkDocRequest.JPK_ID = 0;
            jpkDocRequest.IDZ = 0;
            jpkDocRequest.content = 0;
            jpkDocRequest.docType = 0x1FF;

            JPKDocRead jpkDocRead = new JPKDocRead();

            List<string> PMData = new List<string>();
            string PMRead = "";
            while (jpkDocRequest.JPK_ID < pm.JPKID)
            {
                // Three reads per ID, with content set to 0, 1 and 2. The same jpkDocRead is
                // reused by reference, so every read overwrites the previous one.
                for (int i = 0; i < 3; i++)
                {
                    jpkDocRequest.content = i;
                    apiWrapper.readJPKDoc(jpkDocRequest, ref jpkDocRead);
                    if (jpkDocRead.status != (int)JPKDocRead.StateEnum.noData)
                    {
                        // Only the read whose content equals the header value is stored, and only
                        // when its status is not noData.
                        if (jpkDocRequest.content == (int)JPKDocRequest.ContentEnum.header)
                        {
                            // The document type stored is the one the device returned in
                            // jpkDocRead, not the docType filter sent in the request.
                            PMRead = jpkDocRead.JPK_ID.ToString() + "/" + jpkDocRead.docType.ToString() + "/" + jpkDocRead.data;
                            PMData.Add(PMRead);
                        }
                    }
                }

                // The ID moves on by one after all three content reads, whatever their status was.
                jpkDocRequest.JPK_ID += 1;
            }

            // Names each document type. Most keys come from DocTypeEnum, and the metadata entry
            // uses the literal key 1024.
            Dictionary<int, string> typeOfDocuments = new Dictionary<int, string>
            {
                { (int)JPKDocRequest.DocTypeEnum.fiscalReport, "Raport fiskalny" },
                { (int)JPKDocRequest.DocTypeEnum.receipt, "Paragon" },
                { (int)JPKDocRequest.DocTypeEnum.receiptAbort, "Paragon anulowany" },
                { (int)JPKDocRequest.DocTypeEnum.invoice, "Faktura" },
                { (int)JPKDocRequest.DocTypeEnum.invoiceAbort, "Faktura anulowana" },
                { (int)JPKDocRequest.DocTypeEnum.dailyReport, "Raport dobowy" },
                { (int)JPKDocRequest.DocTypeEnum.nonFiscalPrintout, "Wydruk niefiskalny" },
                { (int)JPKDocRequest.DocTypeEnum.event_, "Zdarzenie" },
                { (int)JPKDocRequest.DocTypeEnum.image, "Grafika" },
                { (int)JPKDocRequest.DocTypeEnum.printoutCopy, "Kopia wydruku" },
                { 1024, "Metadane" },
                { (int)JPKDocRequest.DocTypeEnum.allTypes, "Wszystkie typy" },
                { (int)JPKDocRequest.DocTypeEnum.ignored, "Ignorowany" }
            };

            string Output = "";
            foreach (var FM in PMData)
            {
                string[] fmd = FM.Split('/');
                // The plain indexer throws KeyNotFoundException for a type missing from the table
                // above.
                Output += "JPK_ID = " + fmd[0] + "|docType = " + typeOfDocuments[Convert.ToInt32(fmd[1])];
            }
            return 0;
        }

        /// <summary>
        /// A non-fiscal printout whose start record carries a transaction ID and whose end record
        /// carries an e-document send mode. Apart from that it uses the same line sequence as
        /// testNonFiscalPrintout.
        /// </summary>
        public int nonFiscalPrintoutWithIdTransaction()
        {
            NonFiscalPrintout nfp1 = new NonFiscalPrintout();
            nfp1.printOutNumber = 200;
            // isIdTransaction is set to 1 so that idTransaction is taken into account. Both are
            // set only on the start record.
            nfp1.isIdTransaction = 1;
            nfp1.idTransaction = "1234567890";

            NonFiscalPrintout nfp2, nfp3, nfp4, nfp5, nfp6;
            nfp2 = new NonFiscalPrintout();
            nfp3 = new NonFiscalPrintout();
            nfp4 = new NonFiscalPrintout();
            nfp5 = new NonFiscalPrintout();
            nfp6 = new NonFiscalPrintout();

            nfp2.printOutNumber = 200;
            nfp3.printOutNumber = 200;
            nfp4.printOutNumber = 200;
            nfp5.printOutNumber = 200;
            nfp6.printOutNumber = 200;

            nfp2.lineNumber = 0;
            nfp3.lineNumber = 249;
            nfp4.lineNumber = 254;
            nfp5.lineNumber = 255;
            nfp6.lineNumber = 253;

            nfp2.line1 = "Wydruk testowy";
            nfp3.line1 = "Wydruk testowy";

            NonFiscalPrintout nfp9 = new NonFiscalPrintout();
            nfp9.printOutNumber = 200;
            // The send-mode flag, the protocol and the mode 2 are set only on the closing record,
            // nfp9.
            nfp9.isEDocumentSendMode = 1;
            nfp9.protocol = (byte)NonFiscalPrintout.ProtocolEnum.lorrerioProtocol;
            nfp9.eDocumentSendMode = 2;


            ApiWrapper apiWrapper = new ApiWrapper();

            apiWrapper.startNonfiscalPrintout(nfp1, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp2, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp3, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp4, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp5, 0);
            apiWrapper.addLineNonfiscalPrintout(nfp6, 0);
            apiWrapper.endNonfiscalPrintout(nfp9, 0);
            // The end call's result is dropped, and the method returns 0 whatever the device
            // answered.
            return 0;
        }


    }
}
