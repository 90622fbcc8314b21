using System;
using System.Text;
using YOWORFID;

namespace NDEFDeo
{
    class YOWORFIDNDEF
    {
        public int ReaderID = 1;  //The first RFID Reader
        public bool ReaderOnPC = false;

        public YOWORFIDNDEF()
        {
            //Initial the NDEF object,this only once
            RFIDReader.YW_NDEF_Initial();
        }

        //Connect to the USB RFID Reader
        public int GetRFIDReader()
        {
            // A negative result means no reader was found; ReaderOnPC tracks this so callers can
            // check before reading.
            if (RFIDReader.YW_USBHIDInitial() < 0)
            {
                ReaderOnPC = false;
                return (-1);
            }
            else
            {
                ReaderOnPC = true;
                return 1;
            }
        }

        //Free RFID Reader 
        public void FreeRFIDReader()
        {
            RFIDReader.YW_USBHIDFree();
            ReaderOnPC = false;
        }

        //Get the M1 card NO
        public int GetM1CardNo(byte RequestMode, byte[] UID)
        {
            UInt16 CardType = 0;
            byte RawDataLen = 0;
            byte CLn = 0;
            bool bCORet;

            // Each step maps a failure to its own code (-3 request, -4 select), so callers can
            // tell which stage failed.
            bCORet = RFIDReader.YW_RequestCard(ReaderID, RequestMode, ref CardType) >= 0;
            if (bCORet == false)
            {
                return (-3);
            }
            bCORet = RFIDReader.YW_AntiCollideAndSelect(ReaderID, 1, ref RawDataLen, ref CLn, UID) >= 0;
            if (bCORet == false)
            {
                return (-4);
            }
            // On success CLn is returned and UID has been filled by the select call, so UID must
            // be allocated by the caller.
            return (CLn);
        }


        #region Using for Reader with M1 card interface
        //Add a record with the URI style 
        public int AddRecord(byte URI, string s)
        {
            byte[] _Buffer = Encoding.UTF8.GetBytes(s);
            // The length passed is the UTF-8 byte count, which can be larger than s.Length for
            // non-ASCII text.
            return RFIDReader.YW_NDEF_AddRecord(URI, _Buffer.Length, _Buffer);
        }
        //Clear ALL records
        public int ClearAllRecords()
        {
            return RFIDReader.YW_NDEF_ClearRecords();
        }
        //Get the Specifid Record
        public string GetRecord(int Index, ref byte URI)
        {
            int Len = 0;
            byte[] Buffer = new byte[255];
            // Only a result above zero counts as success here; zero or a negative result gives an
            // empty string.
            if (RFIDReader.YW_NDEF_GetRecord(Index, ref URI, ref Len, Buffer) > 0)
            {
                return Encoding.UTF8.GetString(Buffer, 0, Len);
            }
            else
                return ("");
        }
        //Read all records from Reader
        public int Read()
        {
            return RFIDReader.YW_NDEF_Read(ReaderID);
        }
        //Write all records to Reader
        public int Write()
        {
            return RFIDReader.YW_NDEF_Save(ReaderID);
        }
        #endregion
    }
}
