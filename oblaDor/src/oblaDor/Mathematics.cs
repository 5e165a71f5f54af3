using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;

namespace oblaDor
{
    public class Mathematics
    {

        [Obsolete("New method Bytes2Word in Ixnovia.Math.Mathfunctions.")]
        public static int Bytes2Word(byte HiByte, byte LoByte)
        {
            int ret_Val;
            if (Convert.ToBoolean(HiByte & 0x80))
                ret_Val = ((HiByte & 0x7F) * 256) | LoByte | 0x8000;
            else
                ret_Val = (HiByte * 256) | LoByte;
            return ret_Val;
        }

        [Obsolete("The method Netto19 was not taken over to Ixnovia.Math.Mathfunctions.")]
        public static double Netto19(double NetAmount, double UstAmount)
        {
            return Netto19(NetAmount, UstAmount, 0.05);
        }

        [Obsolete("The method Netto19 was not taken over to Ixnovia.Math.Mathfunctions.")]
        public static double Netto19(double NetAmount, double UstAmount, double Round)
        {
            double retVal = 0.0;
            retVal = (NetAmount * 7.0 - UstAmount * 100.0) / -12.0;
            if (retVal > NetAmount)
            {
                if (retVal > NetAmount + Round)
                    retVal = 0.0;
                else
                    retVal = NetAmount;
            }

            if (retVal < Round)
                retVal = 0.0;
            if (NetAmount - retVal < Round)
                retVal = NetAmount;
            return Math.Round(retVal, 2);
        }

        [Obsolete("The method GetRandom was not taken over to Ixnovia.Math.Mathfunctions.")]
        public static int GetRandom(int minimum, int maximum)
        {
            return (int)Math.Floor((maximum - minimum + 1) * VBMath.Rnd()) + minimum;
        }

        [Obsolete("The method Int32ToBin was not taken over to Ixnovia.Math.Mathfunctions.")]
        public static string Int32ToBin(int IntValue)
        {
            string retVal = "";
            do
            {
                retVal = (IntValue % 2).ToString() + retVal;
                IntValue = (int)Conversion.Int(IntValue / 2.0);
            }

            while (IntValue >= 1);
            return retVal;
        }

        [Obsolete("New method GetActiveDigitsIndizes in Ixnovia.Math.Mathfunctions.")]
        public static List<int> GetActiveDigitsIndizes(string BinaryValue)
        {
            List<int> retVal = new List<int>();
            int Ziffer = -1;
            for (var vCounter = (BinaryValue.Length - 1); vCounter >= 0; vCounter += -1)
            {
                Ziffer += 1;
                if (Conversion.Val(BinaryValue.Substring(vCounter, 1)) == 1.0)
                {
                    retVal.Add(Ziffer);
                }
            }

            return retVal;
        }
    }
}
