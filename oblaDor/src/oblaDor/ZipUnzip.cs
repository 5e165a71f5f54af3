namespace oblaDor
{
    public class ZipUnzip
    {

        public class UserAbortedException : System.ApplicationException
        {
            public UserAbortedException(string Message) : base(Message)
            {
            }
        }

        public ZipUnzip()
        { }

        public static string[] Unzip(string FileName)
        {
            return Unzip(FileName, "", true);
        }

        public static string[] Unzip(string FileName, string Password, bool OverWriteExistingFiles)
        {
            // enthält die Namen der entpackten Elemente im Format PfadAndateiname
            System.Collections.Generic.List<string> ExtractedFiles = new System.Collections.Generic.List<string>();
            string[] Result = null;
            dlgGetPassword dlg = null;
            var ext = new ICSharpCode.SharpZipLib.Zip.FastZip();
            ICSharpCode.SharpZipLib.Zip.ZipFile ZipFileToExtract = null;
            System.IO.FileInfo zipFileInfo = new System.IO.FileInfo(FileName);
            string TargetFolder = zipFileInfo.Directory.FullName;
            bool IsEncrypted = false;
            bool Loop = true;
            try
            {
                ZipFileToExtract = new ICSharpCode.SharpZipLib.Zip.ZipFile(FileName);
                while (Loop)
                {
                    // nur prüfen, ob verschlüsselt ist, wenn einmal geladen wurde
                    if (!IsEncrypted)
                    {
                        foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry ze in ZipFileToExtract)
                        {
                            if (ze.IsCrypted)
                                IsEncrypted = true;
                        }
                    }

                    if (IsEncrypted && Password.Length == 0)       // falsches PW -> wieder fragen
                    {
                        if (dlg == null)
                        {
                            dlg = new dlgGetPassword();
                            dlg.Title = "Passworteingabe";
                            dlg.Prompt = "Die Zip-Datei " + zipFileInfo.Name + " ist durch ein Passwort geschützt.\r\nBitte geben Sie das Passwort ein.";
                        }
                        dlg.ShowDialog();
                        if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                            Password = dlg.Password;
                        else
                            throw new ZipUnzip.UserAbortedException("Abbruch bei Passworteingabe!");
                    }
                    if (Loop)
                    {
                        bool FileIsEmpty = true;
                        Loop = false;            // Extrahiern endet normalerweise!
                        if (IsEncrypted)
                        {
                            ext.Password = Password;
                        }
                        foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry ze in ZipFileToExtract)
                        {
                            if (ze.IsFile && IsInsideFolder(TargetFolder, ze.Name))
                            {
                                string CurrentFileName = ze.Name;
                                if (OverWriteExistingFiles && System.IO.File.Exists(TargetFolder + @"\" + CurrentFileName))
                                    System.IO.File.Delete(TargetFolder + @"\" + CurrentFileName);

                                if (!OverWriteExistingFiles)
                                {
                                    string OriginalName = "";
                                    string TempName = "";
                                    if (System.IO.File.Exists(TargetFolder + @"\" + CurrentFileName))
                                    {   // Zieldatei existiert bereits und wird vorübergehend umbenannt
                                        TempName = GetNextFileName(TargetFolder, CurrentFileName);
                                        OriginalName = CurrentFileName;
                                        System.IO.File.Copy(TargetFolder + @"\" + OriginalName, TargetFolder + @"\" + TempName);
                                        System.IO.File.Delete(TargetFolder + @"\" + OriginalName);
                                    }
                                    ext.ExtractZip(FileName, TargetFolder, CurrentFileName);
                                    if (OriginalName != "")
                                    {   // Umbenennung nötig
                                        string entpackt = GetNextFileName(TargetFolder, CurrentFileName);
                                        System.IO.File.Copy(TargetFolder + @"\" + CurrentFileName, TargetFolder + @"\" + entpackt);
                                        System.IO.File.Delete(TargetFolder + @"\" + CurrentFileName);
                                        System.IO.File.Copy(TargetFolder + @"\" + TempName, TargetFolder + @"\" + OriginalName);
                                        System.IO.File.Delete(TargetFolder + @"\" + TempName);
                                        CurrentFileName = entpackt;     // in CurrentFileName liegt jetzt der Name des entpackenden Files.
                                    }

                                }

                                if (OverWriteExistingFiles)       // soll überschrieben werden, dann normal Extrahieren
                                {
                                    ext.ExtractZip(FileName, TargetFolder, CurrentFileName);
                                }

                                System.IO.FileInfo f = new System.IO.FileInfo(TargetFolder + @"\" + CurrentFileName);
                                ExtractedFiles.Add(TargetFolder + @"\" + CurrentFileName);
                                if (f.Length > 0)
                                    FileIsEmpty = false;
                            }
                        }
                        if (FileIsEmpty)
                        {
                            foreach (string ExFile in ExtractedFiles)
                                System.IO.File.Delete(ExFile);
                            if (IsEncrypted)
                            {
                                Microsoft.VisualBasic.Interaction.MsgBox("Das eingegebene Passwort war falsch.\r\nBitte wiederholen Sie die Eingabe.", Microsoft.VisualBasic.MsgBoxStyle.Exclamation, "Falsches Passwort.");
                                Loop = true;
                                Password = "";
                            }
                        }
                    }
                }
                ZipFileToExtract.Close();
            }
            catch (System.Exception)
            {
                ExtractedFiles.Clear();
            }
            finally
            {
                // Wichtig: das Zip-File wegen Locking schliessen, bevor der Aufrufer damit Weiterarbeiten will!
                if (ZipFileToExtract != null)
                {
                    ZipFileToExtract.Close();
                    System.GC.Collect();
                }
                if (dlg != null)
                {
                    dlg.Close();
                    dlg.Dispose();
                }
            }
            if (ExtractedFiles.Count > 0)
            {
                Result = new string[ExtractedFiles.Count];
                for (int i = 0; i < ExtractedFiles.Count; i++)
                    Result[i] = ExtractedFiles[i];
            }
            return Result;
        }

        private static bool IsInsideFolder(string Folder, string EntryName)
        {
            string root = System.IO.Path.GetFullPath(System.IO.Path.GetFullPath(Folder).TrimEnd('\\', '/') + @"\");
            string full = System.IO.Path.GetFullPath(Folder + @"\" + EntryName);
            return full.StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        }

        private static string GetNextFileName(string Path, string CurrentFileName)
        {
            string tmpNewName = CurrentFileName;
            int Version = 0;
            while (System.IO.File.Exists(Path + @"\" + tmpNewName))
            {
                Files.SplitFileNameResult Sr = Files.SplitFileName(CurrentFileName);
                Version += 1;
                tmpNewName = Sr.FileName + "_" + Version.ToString().Trim() + "." + Sr.Extension;
            }
            return tmpNewName;
        }


        public static bool IsZipfile(string FileName)
        {
            bool ret = false;
            ICSharpCode.SharpZipLib.Zip.ZipFile ZipFileToExtract = null;
            try
            {
                ZipFileToExtract = new ICSharpCode.SharpZipLib.Zip.ZipFile(FileName);
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry ze in ZipFileToExtract)
                {
                    if (ze.IsFile)
                    {
                        ret = true;
                        break;
                    }
                }
                ZipFileToExtract.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Wichtig: das Zip-File wegen Locking schliessen, bevor der Aufrufer damit Weiterarbeiten will!
                if (ZipFileToExtract != null)
                {
                    ZipFileToExtract.Close();
                    System.GC.Collect();
                }
            }
            return ret;
        }

        public static void Zip(string ZipFileFullName, string[] Files)       
        {
            var list = new System.Collections.Generic.List<string>();
            foreach (string file in Files)
                list.Add(file);
            Zip(ZipFileFullName, list);
        }


        /// <summary>
        /// Ding um Dateien zu komprimieren; Dateinamen werden als Liste von Strings übergeben;
        /// die Quelldateien werden nach dem Komprimieren gelöscht
        /// </summary>
        /// <param name="ZipFileFullName"></param>
        /// <param name="Files"></param>
        /// <remarks></remarks>
        public static void Zip(string ZipFileFullName, System.Collections.Generic.List<string> Files)
        {
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipStream = null;

            if (System.IO.File.Exists(ZipFileFullName))       // vorhandenes ZipFile löschen;
                System.IO.File.Delete(ZipFileFullName);
            try
            { 
                // Erzeuge das Ziel-Zip-File
                ZipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(System.IO.File.Create(ZipFileFullName));
                ZipStream.SetLevel(9);
                var Crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                // Gehe alle Einträge durch und komprimiere sie
                foreach (string file in Files)
                {
                    var entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(System.IO.Path.GetFileName(file));
                    entry.DateTime = Microsoft.VisualBasic.DateAndTime.Now;
                    using (var x = System.IO.File.OpenRead(file))
                    {
                        var buffer = new byte[System.Convert.ToInt32(x.Length - 1) + 1];
                        x.Read(buffer, 0, buffer.Length);
                        entry.Size = x.Length;
                        Crc.Reset();
                        Crc.Update(buffer);
                        entry.Crc = Crc.Value;
                        ZipStream.PutNextEntry(entry);
                        ZipStream.Write(buffer, 0, buffer.Length);
                    }
                    System.IO.File.Delete(file);        // jede nach dem komprimieren löschen
                }
                ZipStream.Flush();
                ZipStream.Finish();
                ZipStream.Close();
            }
            catch (System.Exception ex)
            {
                // in jedem Fall Close und Zips löschen
                if (ZipStream != null)
                {
                    ZipStream.Close();
                    ZipStream.Dispose();
                }
                if (System.IO.File.Exists(ZipFileFullName))
                    System.IO.File.Delete(ZipFileFullName);
                throw ex;
            }
        }


        /// <summary>
        /// komprimiert einen Stream und schreibt das Ergebnis in einen Outputstream
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="outputStream"></param>
        /// <param name="entryName"></param>
        /// <remarks></remarks>
        public static void Zip(System.IO.Stream inputStream, System.IO.Stream outputStream, string entryName = "Eintrag1")
        {
            using (var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(outputStream))
            {
                zipStream.SetLevel(9);
                var entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(entryName);
                zipStream.PutNextEntry(entry);
                inputStream.CopyTo(zipStream);
                zipStream.CloseEntry();
                zipStream.IsStreamOwner = false;
            }
        }
        /// <summary>
        /// entkomprimiert einen Stream und schreibt das Ergebniss in einen Output-Stream
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="outputStream"></param>
        /// <remarks></remarks>
        public static void Unzip(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            using (var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(inputStream))
            {
                zipStream.GetNextEntry();
                zipStream.CopyTo(outputStream);
                zipStream.IsStreamOwner = false;
            }
        }
        /// <summary>
        /// prpariert einen Output-Stream zum Packen-Inmemory
        /// </summary>
        /// <param name="outputStream"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static System.IO.Stream CreateZipOutputStream(System.IO.Stream outputStream, string entryName = "Eintrag1", bool isStreamOwner = false)
        {
            var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(outputStream);
            zipStream.SetLevel(9);
            var entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(entryName);
            zipStream.PutNextEntry(entry);
            // wenn der Stream dispositioniert wird, bleibt der Outputstream via Referenzübergabe offen---
            zipStream.IsStreamOwner = isStreamOwner;
            return zipStream;
        }
        /// <summary>
        /// öffnet einen Stream zum Entpacken von komprimierten Daten
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="isStreamOwner"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static System.IO.Stream CreateUnzipInputStream(System.IO.Stream inputStream, bool isStreamOwner = false)
        {
            var zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(inputStream);
            zipStream.GetNextEntry();
            zipStream.IsStreamOwner = isStreamOwner;
            return zipStream;
        }
    }
}
