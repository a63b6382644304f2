/*
 * Downloads one file from an FTP server directory into a local directory. The four-argument
 * constructor stores the server, remote directory and credentials, and DownloadFile uses them for
 * each request. With the parameterless constructor these fields stay null. Any network or file
 * error leaves DownloadFile as an exception.
 */
using System;
using System.IO;
using System.Net;

namespace FtpTransfer
{
    /// <summary>
    /// FTP文件传输：从文件服务器的目录下载文件。
    /// </summary>
    public class FtpFileTransfer
    {
        string ftpServerIP;
        string ftpRemotePath;
        string ftpUserID;
        string ftpPassword;

        public FtpFileTransfer()
        {
        }

        /// <summary>
        /// 连接文件服务器 FtpServerIP 上的目录 FtpRemotePath（如 "TestFile/A/"）。
        /// </summary>
        public FtpFileTransfer(string FtpServerIP, string FtpRemotePath, string FtpUserID, string FtpPassword)
        {
            ftpServerIP = FtpServerIP;
            ftpRemotePath = FtpRemotePath;
            ftpUserID = FtpUserID;
            ftpPassword = FtpPassword;
        }

        /// <summary>
        /// 下载文件 fileName 到本地目录 localDir；失败时抛出异常。
        /// </summary>
        public void DownloadFile(string localDir, string fileName, out string msg)
        {
            FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ftpServerIP + "/" + ftpRemotePath + fileName));
            reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
            // Binary mode passes the bytes through unchanged.
            reqFTP.UseBinary = true;
            reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            using (FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse())
            using (Stream ftpStream = response.GetResponseStream())
            using (FileStream outputStream = new FileStream(localDir + "/" + fileName, FileMode.Create))
            {
                ftpStream.CopyTo(outputStream);
            }
            // This line runs only after the copy completes.
            msg = "";
        }
    }
}
