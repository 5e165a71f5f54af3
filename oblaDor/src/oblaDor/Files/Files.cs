using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace oblaDor
{
    public class Files
    {
        public Files()
        {
        }

        public static string PathAdjust(string strPath)
        {
            /// <summary>
            /// Ein Backslash am Ende des Pfades wird gelöscht.
            /// </summary>
            /// <param name="strPath">Der gewünschte Pfad.</param>
            /// <returns>Korrigierter Pfad.</returns>
            string strNewPath =
                "";

            if (strPath.Length > 0)
            {
                strNewPath =
                    strPath;

                if (strPath.Substring(strPath.Length - 1, 1) == "\\" |
                    strPath.Substring(strPath.Length - 1, 1) == "/")
                {
                    strNewPath =
                        strPath.Substring(0, strPath.Length - 1);
                }

            }

            return strNewPath;
        }

        public struct SplitFileNameResult
        {
            public string Path;
            public string FileName;
            public string Extension;
            public int Revision;
            public string FileNameBody;
            public string FileNameWithExtension;
        }

        public static SplitFileNameResult SplitFileName(string FullFileName)
        {
            SplitFileNameResult Result =
                new SplitFileNameResult();

            Result.Path =
                Path.GetDirectoryName(FullFileName);

            Result.FileName =
                Path.GetFileName(FullFileName);

            Result.Extension =
                Path.GetExtension(FullFileName);

            Result.Revision =
                -1;

            Result.FileNameBody =
                Result.FileName;

            Result.FileNameWithExtension =
                Result.FileName;

            if (Result.Extension.Length > 0)
            {
                Result.Extension =
                    Result.Extension.Substring(1, Result.Extension.Length - 1);

                Result.FileName =
                    Result.FileName.Substring(0, Result.FileName.Length - Result.Extension.Length - 1);
                Result.FileNameBody =
                    Result.FileName;

                Result.FileNameWithExtension =
                    Result.FileName + "." + Result.Extension;
            }

            if (Result.FileName.Length > 0)
            {
                Result.Revision =
                    GetFileRevision(Result.FileName);

                Result.FileNameBody =
                    GetFileNameWithoutRevision(Result.FileName);
            }

            return Result;
        }

        private static int GetFileRevision(string FileName)
        {
            int Result =
                0;

            string[] ItemCollection =
                FileName.Split(new string[] { "_" }, StringSplitOptions.None);

            if (ItemCollection.Length > 1)
            {
                string LastItem =
                    ItemCollection[ItemCollection.Length - 1];

                if (LastItem.StartsWith("R"))
                {
                    string stRevision =
                        LastItem.Replace("R", "").Trim();

                    if (stRevision.Length > 0)
                    {
                        int Revision =
                            0;
                        if (int.TryParse(stRevision, out Revision))
                        {
                            Result =
                                Revision;
                        }
                    }
                }
            }

            return Result;
        }

        public static string GetFileNameWithoutRevision(string FileName)
        {
            string Result =
                FileName;

            if (FileName.Length > 0)
            {
                string[] ItemCollection =
                    FileName.Split(new string[] { "_" }, StringSplitOptions.None);

                if (ItemCollection.Length > 1)
                {
                    if (ItemCollection[ItemCollection.Length - 1].StartsWith("R"))
                    {
                        int SubLen =
                            FileName.LastIndexOf("_R");

                        Result =
                            FileName.Substring(0, SubLen);
                    }
                }
            }

            return Result;
        }

        public static List<string> GetFilesWithSameBody(string FileName)
        {
            List<string> Result =
                new List<string>();

            string[] FileCollection =
                null;

            SplitFileNameResult FileData =
                SplitFileName(FileName);

            bool Abort =
                false;

            if (FileData.Path.Length == 0)
            {
                Abort =
                    true;
            }

            if (!Abort)
            {
                FileCollection =
                    Directory.GetFiles(FileData.Path, "*." + FileData.Extension);
                if (FileCollection == null || FileCollection.Length == 0)
                {
                    Abort =
                        true;
                }
            }

            if (!Abort)
            {
                foreach (string CellFileName in FileCollection)
                {
                    if (SplitFileName(CellFileName).FileNameBody == FileData.FileNameBody)
                    {
                        Result.Add(CellFileName);
                    }
                }

            }

            return Result;
        }

        public static int GetFilesLastRevision(string fullFileName)
        {
            int Result =
                -1;

            if (fullFileName.Length == 0)
            {
                throw new ArgumentException("Missing Parametervalue FileName!");
            }

            List<string> FileNameList =
                GetFilesWithSameBody(fullFileName);

            if (FileNameList != null && FileNameList.Any())
            {
                Result =
                    0;

                int LastRevision =
                    -1;

                foreach (var CellFileName in FileNameList)
                {
                    var FileData =
                        SplitFileName(CellFileName);

                    if (FileData.Revision >= 0)
                    {
                        if (FileData.Revision > LastRevision)
                        {
                            LastRevision =
                                FileData.Revision;
                        }
                    }
                }

                Result =
                    LastRevision;
            }

            return Result;
        }

        public static string GetNextRevisionFileName(string fullFileName)
        {
            string Result =
                fullFileName;

            int LastRevision =
                GetFilesLastRevision(fullFileName);

            if (LastRevision >= 0)
            {
                SplitFileNameResult FileData =
                    SplitFileName(fullFileName);

                int NextRevision =
                    LastRevision + 1;

                string NewFileNameBody =
                    GetFileNameWithoutRevision(FileData.FileNameBody);

                Result =
                    FileData.Path + @"\" + NewFileNameBody + "_R" + NextRevision.ToString() + "." + FileData.Extension;
            }

            return Result;
        }

    }
}
