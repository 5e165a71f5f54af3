using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace oblaDor
{
/// <summary>
/// The <c> Strings</c> class contents several functions for the basic type String
/// </summary>
    public class Strings
    {

         public class NormalizeDateFailedException : ApplicationException
        {
            public NormalizeDateFailedException(string Message) : base(Message)
            {  }
        }

     public struct AnoymiseCharacter
        {
            public char OriginalValue;
            public char AnonymValue;
        }

        [System.Obsolete("New method EncryptString in Ixnovia.Strings.Stringfunctions under the region \"Decrypt and Encrypt\".")]
        public static string EncryptString(byte[] key, string TextToEncrypt)
        {

            string functionReturnValue = "";
            var DES = new System.Security.Cryptography.RijndaelManaged();
            var Hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            Hashmd5.Clear();
            DES.Key = key;
            DES.GenerateIV();
            byte [] IV = DES.IV;

            var ms = new System.IO.MemoryStream();
            ms.Write(IV, 0, IV.Length);
            var cs = new System.Security.Cryptography.CryptoStream(ms, DES.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            byte [] buffer = System.Text.Encoding.UTF8.GetBytes(TextToEncrypt);
            cs.Write(buffer, 0, buffer.Length);
            cs.FlushFinalBlock();

            functionReturnValue = System.Convert.ToBase64String(ms.ToArray());

            ms.Close();
            cs.Close();
            DES.Clear();

            ms.Dispose();
            cs.Dispose();

            return functionReturnValue;
        }

        [System.Obsolete("New method DecryptString in Ixnovia.Strings.Stringfunctions under the region \"Decrypt and Encrypt\".")]
        public static string DecryptString(byte[] key, string TextToDeCrypt)
        {
            string functionReturnValue = "";
            var DES = new System.Security.Cryptography.RijndaelManaged();
            var Hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            int IVSize = 16;
            Hashmd5.Clear();

            byte [] buffer = System.Convert.FromBase64String(TextToDeCrypt);
            var ms = new System.IO.MemoryStream(buffer);
            byte [] IV = new byte[16];
            ms.Read(IV, 0, IVSize);

            DES.IV = IV;
            DES.Key = key;
            var cs = new System.Security.Cryptography.CryptoStream(ms, DES.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read);
            byte [] buffer2 = new byte[System.Convert.ToInt32(ms.Length) - IVSize + 1];
            int ByteCount = cs.Read(buffer2, 0, buffer2.Length);
            functionReturnValue = System.Text.Encoding.UTF8.GetString(buffer2, 0, ByteCount);

            ms.Close();
            cs.Close();
            DES.Clear();

            ms.Dispose();
            cs.Dispose();

            return functionReturnValue;
        }


        [System.Obsolete("New method EncryptStringSimple in Ixnovia.Strings.Stringfunctions under the region \"Decrypt and Encrypt\".")]
        public static string EncryptStringSimple(string Text)
        {

            string functionReturnValue = "";
            string Encryptstring = " 1234567890:.abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ"; // beinhaltet die zu codierenden Zeichen
            int Marker;
            int CryptMask = 5;  // Anzahl Verschiebung

            for (int i = 0, loopTo = Text.Length - 1; i <= loopTo; i++)
            {
                Marker = (Encryptstring.IndexOf(Text.Substring(i, 1)) + CryptMask) % Encryptstring.Length;
                functionReturnValue += Encryptstring.Substring(Marker, 1);
            }
            return functionReturnValue;
        }

        [System.Obsolete("New method DecryptStringSimple in Ixnovia.Strings.Stringfunctions under the region \"Decrypt and Encrypt\".")]
        public static string DecryptStringSimple(string Text)
        {

            string functionReturnValue = "";
            string Encryptstring = " 1234567890:.abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ"; // beinhaltet die zu codierenden Zeichen
            int Marker;
            int CryptMask = 5;  // Anzahl Verschiebung

            for (int i = 0, loopTo = Text.Length - 1; i <= loopTo; i++)
            {
                Marker = (Encryptstring.IndexOf(Text.Substring(i, 1)) + Encryptstring.Length - CryptMask) % Encryptstring.Length;
                functionReturnValue += Encryptstring.Substring(Marker, 1);
            }
            return functionReturnValue;
        }


        [System.Obsolete("New method GetAnonymCharset in Ixnovia.Strings.Stringfunctions under the region \"Builder for strings and chars\".")]
        public static List<AnoymiseCharacter> GetAnonymCharset(int FromAsc, int ToAsc)
        {
            var Chars = new List<AnoymiseCharacter>();

            int i;
            bool Check;
            int GetWert;

            for (i = FromAsc; i <= ToAsc; i++)
            {
                do
                {
                    Check = true;
                    GetWert = Mathematics.GetRandom(FromAsc, ToAsc);
                    if (GetWert == i)
                    {
                        Check = false;
                    }
                    else
                    {
                        foreach (var ac in Chars)
                        {
                            if (Microsoft.VisualBasic.Strings.Asc(ac.AnonymValue) == GetWert)
                            {
                                Check = false;
                            }
                        }
                    }
                    if (Check)
                    {
                        var NewChar = new AnoymiseCharacter();
                        NewChar.OriginalValue = Microsoft.VisualBasic.Strings.Chr(i);
                        NewChar.AnonymValue = Microsoft.VisualBasic.Strings.Chr(GetWert);
                        Chars.Add(NewChar);
                    }
                }
                while (Check == false);
            }
            return Chars;
        }

        [System.Obsolete("New method GetMailAdresses in Ixnovia.Strings.Stringfunctions under the region \"Get something form a text\".")]
        public static List<string> GetMailAdresses(string Text)
        {
            var ResultMail = new List<string>();
            var Ueberpruefung = new System.Text.RegularExpressions.Regex(@"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
            string[] words = Text.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (words != null && words.Length > 0)
            {
                foreach (string Word in words)
                {
                    string CheckWord = Word.Trim();
                    if (CheckWord.Contains("@"))
                    {
                        if (Ueberpruefung.IsMatch(CheckWord))
                        {
                            ResultMail.Add(CheckWord);
                        }
                    }
                }
            }
            return ResultMail;
        }

        [System.Obsolete("New method NormalizeDate(string) in Ixnovia.Strings.Stringfunctions under the region \"Proof Date and get valid Date\".")]
        public static string NormalizeDate(string DateEntry)
        {
            return NormalizeDate(DateEntry, Microsoft.VisualBasic.DateAndTime.Now.Month, Microsoft.VisualBasic.DateAndTime.Now.Year);
        }

        [System.Obsolete("New method NormalizeDate(string, int, int) in Ixnovia.Strings.Stringfunctions under the region \"Proof Date and get valid Date\".")]
        public static string NormalizeDate(string DateEntry, int DefaultMonth, int DefaultYear)
        {
            string ValidDate = "";
            bool Calculate = true;

            if (DefaultMonth < 1 | DefaultMonth > 12)
            {
                throw new NormalizeDateFailedException("Der angegebene Monat " + DefaultMonth.ToString() + " ist ungültig.");
            }
            if (DefaultYear < 1900 | DefaultYear > 9999)
            {
                throw new NormalizeDateFailedException("Das angegebene Jahr " + DefaultYear.ToString() + " ist ungültig.\r\nDas Jahr muss zischen 1900 und 9999 liegen.");
            }

            if (Microsoft.VisualBasic.Information.IsDate(DateEntry))
            {
                Calculate = false;
                ValidDate = DateEntry;
            }

            if (Calculate)
            {
                if (new Regex("[a-zA-Z]").IsMatch(DateEntry))
                {
                    Calculate = false;
                    ValidDate = "";
                }
            }

            if (Calculate)
            {
                if (DateEntry.Contains(",") | DateEntry.Contains("."))
                {
                    Calculate = false;
                    string[] DateFields = DateEntry.Split(new string[] { "," }, StringSplitOptions.None);
                    if (DateFields == null || Enumerable.Count(DateFields) < 2)
                    { DateFields = DateEntry.Split(new string[] { "." }, StringSplitOptions.None); }

                    if (DateFields == null || Enumerable.Count(DateFields) < 2)
                    {
                        throw new NormalizeDateFailedException("Das Datum '" + DateEntry + "' konnte nicht ordnungsgemäß gesplittet werden.\r\nEs muss aus mindestens 2 Feldern, getrennt durch Komma oder Punkt, bestehen.");
                    }

                    string usedYear = DefaultYear.ToString();
                    if (Enumerable.Count(DateFields) > 2)
                    { usedYear = DateFields[2]; }

                    ValidDate = DateFields[0].Trim() + "." + DateFields[1].Trim() + "." + usedYear;
                }
            }

            if (Calculate)
            {
                int DateLen = DateEntry.Length;
                if (DateLen == 1)
                {
                    ValidDate = DateEntry + "." + DefaultMonth.ToString() + "." + DefaultYear.ToString();
                }
                else if (DateLen == 2)
                {
                    int DayInMonth = System.DateTime.DaysInMonth(DefaultYear, DefaultMonth);
                    int DayEntry = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(DateEntry);
                    if (DayEntry <= DayInMonth)
                    {
                        ValidDate = DateEntry + "." + DefaultMonth.ToString() + "." + DefaultYear.ToString();
                    
                    }
                    else if (DayEntry > DayInMonth)
                    {
                        ValidDate = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DateEntry[0]) + "." + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DateEntry[1]) + "." + DefaultYear.ToString();
                    }
                }
                else if (DateLen == 3)
                {
                    ValidDate = DateEntry.Substring(0, 1) + "." + DateEntry.Substring(1, 2) + "." + DefaultYear.ToString();
                }
                else if (DateLen == 4)
                {
                    int MonthEntry = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(DateEntry.Substring(2, 2));
                    if (MonthEntry <= 12)
                    {
                        ValidDate = DateEntry.Substring(0, 2) + "." + DateEntry.Substring(2, 2) + "." + DefaultYear.ToString();
                        
                    }
                    else if (MonthEntry > 12)
                    {
                        ValidDate = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DateEntry[0]) + "." + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DateEntry[1]) + "." + DateEntry.Substring(2, 2);
                    }
                }
                else if (DateLen == 5)
                {
                    ValidDate = "";
                }
                else if (DateLen == 6)
                {
                    ValidDate = DateEntry.Substring(0, 2) + "." + DateEntry.Substring(2, 2) + "." + DateEntry.Substring(4, 2);
                }
                else if (DateLen == 7)
                {
                    ValidDate = "";
                }
                else if (DateLen == 8)
                {
                    ValidDate = DateEntry.Substring(0, 2) + "." + DateEntry.Substring(2, 2) + "." + DateEntry.Substring(4, 4);
                }
                else if (DateLen > 8)
                {
                    ValidDate = "";
                }
            }

            return ValidDate;
        }

        [System.Obsolete("New method NameComparer in Ixnovia.Strings.Stringfunctions under the region \"Comparison of names\".")]
        public static int NameComparer(string Name1, string Name2, int SearchLen)
        {
            int ResultValue;

            Name1 = Name1.Replace(" ", "").ToLower();
            Name2 = Name2.Replace(" ", "").ToLower();
            {
                if (Name1.Length > SearchLen & Name2.Length > SearchLen)
                {
                    int Index = 0;
                    string Value = "";
                    string TestName = "";
                    int SuchLen = SearchLen;
                    var NameParts = new List<string>();

                    while (Index + SuchLen <= Name1.Length)
                    {
                        TestName = Name1.Substring(Index, SuchLen);
                        int CheckIndex = Name2.IndexOf(TestName);
                        if (CheckIndex >= 0)
                        {
                            Value = TestName;
                            SuchLen += 1;
                        }
                        if (CheckIndex < 0 | Index + SuchLen > Name1.Length)
                        {
                            if (!string.Equals(Value, "", StringComparison.Ordinal))
                            {
                                NameParts.Add(Value);
                                Name1 = Name1.Replace(Value, " ");
                                Name2 = Name2.Replace(Value, " ");
                                SuchLen = SearchLen;
                                Index = 0;
                                TestName = "";
                                Value = "";
                            }
                            else
                            {
                                TestName = "";
                                Index += 1;
                            }
                        }
                    }
                }
                ResultValue = Name2.Trim().Length;
            }

            return ResultValue;
        }

        [System.Obsolete("New method GetNativeWindowsUserName in Ixnovia.Strings.Stringfunctions under the region \"Get something from a text\".")]
        public static string GetNativeWindowsUserName(string WindowsUserName)
        {
            string UserName = "";

            if (WindowsUserName.Length > 0)
            {
                for (int AktChar = WindowsUserName.Length - 1; AktChar >= 0; AktChar -= 1)
                {
                    string Test = WindowsUserName.Substring(AktChar, 1);
                    if (string.Equals(Test, @"\", StringComparison.Ordinal))
                    {
                        break;
                    }
                    UserName = Test + UserName;
                }
            }
            return UserName;
        }

        [System.Obsolete("New method Split in Ixnovia.Strings.Stringfunctions under the region \"Splitting a text\".")]
        public static List<string> Split(string Value, string[] Splitters, bool ReturnSplitters, bool RemoveEmptyValues, bool TrimValues)
        {
            var SplitValues = new List<string>();
            List<string> NewSplitters = null;
            bool DoSplitting = true;
            if (Value.Trim().Length == 0)
            { DoSplitting = false; }

            if (DoSplitting)
            {
                DoSplitting = false;
                if (Splitters != null && Splitters.Length > 0)
                {

                    NewSplitters = Splitters.ToList();
                    NewSplitters = (from e
                               in (from q in NewSplitters where q.Length > 0 select q).ToList()
                                    orderby e.Length descending
                                    select e).ToList();
                    if (NewSplitters != null)
                    {
                        if (NewSplitters.Count > 0)
                        { DoSplitting = true; }
                    }
                }
            }


            if (DoSplitting)
            {
                do
                {
                    DoSplitting = false;
                    int MinIndex = int.MaxValue;
                    string MinIndexValue = "";
                    foreach (string SplitterValue in NewSplitters)
                    {
                        int Index = Value.IndexOf(SplitterValue);
                        if (Index >= 0)
                        {
                            if (Index < MinIndex)
                            {
                                MinIndex = Index;
                                MinIndexValue = SplitterValue;
                            }
                        }
                    }

                    if (MinIndex != int.MaxValue)
                    {
                        string NewValue = Value.Substring(0, MinIndex);
                        if (NewValue.Length > 0)
                        {
                            AddSplitValue(SplitValues, NewValue, RemoveEmptyValues, TrimValues);
                        }

                        if (ReturnSplitters)
                        { SplitValues.Add(MinIndexValue); }

                        Value = Value.Substring(MinIndex + MinIndexValue.Length, Value.Length - (MinIndex + MinIndexValue.Length));
                        DoSplitting = true;
                    }
                    if (!DoSplitting)
                    {
                        AddSplitValue(SplitValues, Value, RemoveEmptyValues, TrimValues);
                    }
                }
                while (DoSplitting);
            }

            if (SplitValues.Count == 0)
            { SplitValues = null; }

            return SplitValues;
        }
        private static void AddSplitValue(List<string> SplitValues, string SplitValue, bool IgnoreEmptyValues, bool TrimValues)
        {
            bool AddValue = true;

            if (SplitValue.Trim().Length == 0)
            {
                if (IgnoreEmptyValues)
                { AddValue = false; }
            }

            if (AddValue)
            {
                if (TrimValues)
                { SplitValue = SplitValue.Trim(); }
            }

            if (AddValue)
            {
                SplitValues.Add(SplitValue);
            }
        }

        [System.Obsolete("New method ReplaceCaseUnsensitive in Ixnovia.Strings.Stringfunctions under the region \"Remove or Replace something from a text\".")]
        public static string ReplaceCaseUnsensitive(string searchValue, string newValue, string text)
        {
            string ResultValue = text;
            bool DoRepace = true;
            if (text == null || text.Length == 0)
            {
                DoRepace = false;
            }
            if (DoRepace)
            {
                if (searchValue == null || searchValue.Length == 0)
                { DoRepace = false; }
            }
            if (DoRepace)
            {
                if (newValue != null && newValue.Length >= 0)
                {
                    if (string.Equals(newValue.ToUpper(), searchValue.ToUpper(), StringComparison.Ordinal))
                    { DoRepace = false; }
                }
            }
            if (DoRepace)
            {
                if (newValue == null)
                { newValue = ""; }

                string SearchString = searchValue.ToUpper();
                int Startindex = 0;

                //Replace all amount of finds
                bool DoAgain = true;
                int lenSearchVal = SearchString.Length;

                while (DoAgain == true)
                {
                    DoAgain = false;
                    string Buffer = text.ToUpper();
                    int FoundIndex = Buffer.IndexOf(SearchString, Startindex);

                    if (FoundIndex >= 0)
                    {
                        string Value1 = text.Substring(0, FoundIndex);
                        string Value2;
                        Value2 = text.Substring(FoundIndex + lenSearchVal, Buffer.Length - lenSearchVal - FoundIndex);
                        text = Value1 + newValue + Value2;
                        Startindex = (Value1 + newValue).Length;
                        DoAgain = true;
                    }
                }
                ResultValue = text;
            }

            return ResultValue;

        }
    }

}
