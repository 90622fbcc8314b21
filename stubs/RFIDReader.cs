// Stand-in for the USB RFID reader and its driver, which this machine lacks.
// The reader is plugged in when RFID_CARD is set; the M1 card on it is the text file that
// RFID_CARD names: first line the UID in hex, each further line one record "<URI code> <text>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace YOWORFID
{
    public static class RFIDReader
    {
        static List<string> Records = new List<string>();

        //The card file, or null when there is no card
        static string Card()
        {
            string f = Environment.GetEnvironmentVariable("RFID_CARD");
            return File.Exists(f) ? f : null;
        }

        public static int YW_NDEF_Initial()
        {
            return YW_NDEF_ClearRecords();
        }
        public static int YW_USBHIDInitial()
        {
            return Environment.GetEnvironmentVariable("RFID_CARD") == null ? -1 : 0;
        }
        public static int YW_USBHIDFree()
        {
            return 0;
        }
        public static int YW_RequestCard(int ReaderID, byte RequestMode, ref UInt16 CardType)
        {
            return Card() == null ? -1 : 0;
        }
        public static int YW_AntiCollideAndSelect(int ReaderID, byte Mode, ref byte RawDataLen, ref byte CLn, byte[] UID)
        {
            byte[] Id = Convert.FromHexString(File.ReadLines(Card()).First().Trim());
            Id.CopyTo(UID, 0);
            CLn = (byte)Id.Length;
            return 0;
        }
        public static int YW_NDEF_AddRecord(byte URI, int Len, byte[] Buffer)
        {
            Records.Add(URI + " " + Encoding.UTF8.GetString(Buffer, 0, Len));
            return 0;
        }
        public static int YW_NDEF_ClearRecords()
        {
            Records.Clear();
            return 0;
        }
        public static int YW_NDEF_GetRecord(int Index, ref byte URI, ref int Len, byte[] Buffer)
        {
            if (Index < 0 || Index >= Records.Count)
                return -1;
            string[] r = Records[Index].Split(' ', 2);
            URI = byte.Parse(r[0]);
            Len = Encoding.UTF8.GetBytes(r[1], 0, r[1].Length, Buffer, 0);
            return 1;
        }
        public static int YW_NDEF_Read(int ReaderID)
        {
            string f = Card();
            if (f == null)
                return -1;
            Records = File.ReadLines(f).Skip(1).ToList();
            return Records.Count;
        }
        public static int YW_NDEF_Save(int ReaderID)
        {
            string f = Card();
            if (f == null)
                return -1;
            string Id = File.ReadLines(f).First();
            File.WriteAllLines(f, Records.Prepend(Id));
            return 0;
        }
    }
}
