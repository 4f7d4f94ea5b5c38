/*
 * Copies directory trees and packs and unpacks zip archives with SharpZipLib. CopyDir and Compress
 * both recurse through subfolders: one mirrors files into a target folder, the other streams each
 * file into a ZipOutputStream that the caller supplies. ZipFile and unZipFile each handle a single
 * file. ZipFile writes it as the only entry of a new password-protected archive. unZipFile
 * extracts only the first entry into the folder from StringUtils.tmpDic, and uses IsUnderFolder to
 * refuse a path that resolves outside that folder. Both report failure through their return value
 * instead of throwing.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SYNOLOR.util
{
    class FileUtils
    {
        /// <summary>
        /// Files are copied before any subfolder is recursed into, and a missing source returns
        /// quietly without creating anything at the target.
        /// </summary>
        public static void CopyDir(string fromDir, string toDir)
        {
            //如果源文件夹不存在，则返回
            if (!Directory.Exists(fromDir)) return;
            if (!Directory.Exists(toDir))
            {
                Directory.CreateDirectory(toDir);
            }
            //取得要拷贝的文件夹下的所有文件
            string[] files = Directory.GetFiles(fromDir);
            //循环拷贝文件
            for (int i = 0; i < files.Length; i++)
            {
                //取得拷贝的文件名，只取文件名，地址截掉。
                string name = Path.GetFileName(files[i]);
                //生成目的地址
                string dest = Path.Combine(toDir, name);
                // A file already at the target is overwritten, so a repeated copy completes.
                File.Copy(files[i], dest, true);      //复制文件
            }

            //循环拷贝文件夹，
            string[] folders = Directory.GetDirectories(fromDir);    //取得文件夹下的所有文件夹名称
            // Each subfolder maps to a folder of the same name under toDir, which the recursive
            // call creates, so an empty subfolder still gets an empty copy.
            foreach (string path in folders)
            {
                string name = Path.GetFileName(path);    //获取文件夹名
                string dest = Path.Combine(toDir, name); //生成目的地址
                CopyDir(path, dest);    //递归
            }
        }

        /**
        * 文件打包成zip格式
        * @param source 源文件夹路径
        * @param s 压缩输出流
        */
        public static void Compress(string source, ZipOutputStream s)
        {
            // Files and folders are walked together; the caller owns s and must finish or close it
            // after the last call.
            foreach (string file in Directory.GetFileSystemEntries(source))
            {
                if (Directory.Exists(file))
                {
                    Compress(file, s);
                }
                else
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        byte[] block = new byte[4096];
                        // The entry name is what follows the first "tmp" in the full path, e.g.
                        // C:\work\tmp\a\b.txt gives \a\b.txt; with no "tmp" present, IndexOf gives
                        // -1 and the cut starts at index 2.
                        ZipEntry entry = new ZipEntry(file.Substring(file.IndexOf("tmp") + 3));
                        entry.DateTime = DateTime.Now;
                        s.PutNextEntry(entry);
                        int size;
                        // The loop ends only after a read returns 0, so one zero-length write
                        // happens last.
                        do
                        {
                            size = fs.Read(block, 0, block.Length);
                            s.Write(block, 0, size);
                        } while (size > 0);
                    }
                }
            }
        }

        /**
         * 将文件压缩为zip
         * @param fileToZip
         * @param zipedFile
         * @return
         */
        public static bool ZipFile(string fileToZip, string zipedFile)
        {
            bool res = true;
            ZipOutputStream zipOutputStream = null;
            FileStream fileStream = null;
            ZipEntry zipEntry = null;

            // When the source does not exist, false is returned before any output file is created.
            if (!File.Exists(fileToZip))
            {
                return false;
            }

            try
            {
                // The whole file is loaded into memory and its handle closed, so the same variable
                // can then hold the output stream.
                fileStream = File.OpenRead(fileToZip);
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                fileStream.Close();

                fileStream = File.Create(zipedFile);
                zipOutputStream = new ZipOutputStream(fileStream);
                // The password comes from the project resources and must match the one unZipFile
                // sets.
                zipOutputStream.Password = Properties.Resources.zippassword;

                zipEntry = new ZipEntry(Path.GetFileName(fileToZip));
                zipOutputStream.PutNextEntry(zipEntry);

                //compression level 0:no compressiomn, 9: best compress
                zipOutputStream.SetLevel(6);
                zipOutputStream.Write(buffer, 0, buffer.Length);
            }
            catch
            {
                // Any failure is reported only as false; an archive file already created by
                // File.Create stays on disk.
                res = false;
            }
            finally
            {
                if (zipOutputStream != null)
                {
                    // Finish completes the archive before Close, and the output file stream is
                    // closed after it below.
                    zipOutputStream.Finish();
                    zipOutputStream.Close();
                }

                if (zipEntry != null)
                {
                    zipEntry = null;
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }

                return res;
        }

        /**
         * 解压
         * @param zipFile
         * @return
         */
        public static FileInfo unZipFile(string zipFile)
        {
            ZipInputStream zipInputStream = null;
            FileStream fileStream = null;
            ZipEntry zipEntry = null;

            // The result is the FileInfo of the extracted file, or null on any exception or when
            // the entry path leaves the temp folder. Only the first entry is read. An archive with
            // no entries makes GetNextEntry return null, and reading its Name then throws, which
            // also ends in null.
            try
            {
                //read zip file
                fileStream = File.OpenRead(zipFile);

                zipInputStream = new ZipInputStream(fileStream);
                // This is the same resource password that ZipFile sets.
                zipInputStream.Password = Properties.Resources.zippassword;
                zipEntry = zipInputStream.GetNextEntry();
                // Read to the entry's end: its size may be unknown until then.
                MemoryStream content = new MemoryStream();
                zipInputStream.CopyTo(content);
                byte[] buffer = content.ToArray();


                //write file
                string pathToCreate = StringUtils.tmpDic();
                FileInfo fileOut = new FileInfo(pathToCreate + zipEntry.Name);
                // An entry name such as ..\x.txt resolves above pathToCreate, so null is returned
                // before anything is written.
                if (!IsUnderFolder(pathToCreate, fileOut.FullName))
                {
                    return null;
                }
                fileStream = new FileStream(fileOut.FullName, FileMode.Create, FileAccess.Write);
                fileStream.Write(buffer, 0, buffer.Length);

                return fileOut;

            }
            catch (System.Exception)
            {
                return null;
            }
            finally
            {
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                    zipInputStream.Dispose();
                    zipInputStream = null;
                  
                }

                if (zipEntry != null)
                {
                    zipEntry = null;
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();          
                }
            }


        }

        /// <summary>
        /// This returns true only when fullPath is strictly longer than the folder's full path and
        /// starts with it, ignoring case. For example, with folder C:\tmp\ the path C:\tmp\a.txt
        /// passes, while C:\tmp\ itself fails. An empty or null folder falls back to the current
        /// directory with a single trailing separator.
        /// </summary>
        private static bool IsUnderFolder(string folder, string fullPath)
        {
            string folderFull = string.IsNullOrEmpty(folder)
                ? Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar
                : Path.GetFullPath(folder);
            return fullPath.Length > folderFull.Length
                && fullPath.StartsWith(folderFull, StringComparison.OrdinalIgnoreCase);
        }


    }
}
