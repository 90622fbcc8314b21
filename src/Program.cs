/*
 * Finds the reader and the card, prints the card's UID, then either writes the given records or
 * reads back and prints every record, freeing the reader before it returns.
 */
using System;

namespace NDEFDeo
{
    class Program
    {
        public static int Main(string[] args)
        {
            YOWORFIDNDEF Reader = new YOWORFIDNDEF();
            if (Reader.GetRFIDReader() < 0)
            {
                Console.WriteLine("No RFID reader found");
                return 1;
            }
            byte[] UID = new byte[10];
            // The return value is the UID length, so only that many bytes of the ten-byte buffer
            // are printed; a negative value means no card was found.
            int Len = Reader.GetM1CardNo(0x52, UID);
            if (Len < 0)
            {
                Console.WriteLine("No card on the reader");
                Reader.FreeRFIDReader();
                return 1;
            }
            Console.WriteLine("Card NO: " + Convert.ToHexString(UID, 0, Len));
            int Ret;
            if (args.Length > 0 && args[0] == "write")
            {
                //Write the records given as <URI code> <text> pairs
                Reader.ClearAllRecords();
                // Arguments after "write" are taken in pairs; with five arguments i runs 1 and 3,
                // and an unpaired last argument is skipped.
                for (int i = 1; i + 1 < args.Length; i += 2)
                    Reader.AddRecord(byte.Parse(args[i]), args[i + 1]);
                Ret = Reader.Write();
                Console.WriteLine(Ret < 0 ? "Write failed" : "Written");
            }
            else
            {
                //Read and print all records
                Ret = Reader.Read();
                for (int i = 0; i < Ret; i++)
                {
                    byte URI = 0;
                    string s = Reader.GetRecord(i, ref URI);
                    Console.WriteLine(URI + " " + s);
                }
            }
            Reader.FreeRFIDReader();
            // Ret holds the write result or the record count, so only a negative value gives exit
            // code 1.
            return Ret < 0 ? 1 : 0;
        }
    }
}
