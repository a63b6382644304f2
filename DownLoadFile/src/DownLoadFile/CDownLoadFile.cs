/*
 * Looks up where a product's test file and IC configuration file sit on a file server, using SQL
 * Server, and copies them over FTP into local folders. LoadFile is the barcode-driven entry. It
 * pings the file server, reads both paths through GetTestFilePath, then hands each path to
 * Analysis. Analysis splits the path into an FTP directory and a file name, removes any old local
 * copy and downloads. DownloadTestFile reaches the same Analysis step, but builds its query from
 * StringTable text plus optional filters. The other internal query methods just return the first
 * table from SqlHelper.GetTextDataSet. The server address and FTP login come from
 * Properties.Settings.Default.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Data;

using System.IO;
using SqlDataAccess;
using Localization;

using System.Data.SqlClient;


namespace DownLoadFile
{
    /// <summary>
    /// 此为下载文件。
    /// </summary>
    public class CDownLoadFile
    {
        /// <summary>
        /// Built with the parameterless constructor; each download in Analysis creates its own
        /// FtpFileTransfer with the server address, directory and login instead.
        /// </summary>
        FtpTransfer.FtpFileTransfer FTPLibrary;//FTP操作库
        public CDownLoadFile()
        {
            FTPLibrary = new FtpTransfer.FtpFileTransfer();
        }
        /// <summary>            
        ///  此功能是为测试Start所用。       
        /// </summary>  
        public bool LoadFile(string Barcode,string LocalTestFilePath,string LocalICConfigPath,out string Msg)
        {
            // Returns true only when the ping, the lookup and both downloads succeed; on failure
            // Msg carries the reason or exception text, and on success it holds whatever the
            // test-file download left in it.
            Msg = "";

            Ping pingSender = new Ping();
            try
            {
                // Waits at most 120 ms for a reply; any non-Success status stops the load before
                // the database is queried, and an exception from the ping (such as an unresolvable
                // address) is returned as its text.
                PingReply reply = pingSender.Send(Properties.Settings.Default.ServerIP,120);
                            
                if( reply.Status!= IPStatus.Success )
                {
                    Msg = "文件服务器断开";
                    return false;
                }
            }
            catch(Exception ex)
            {
                Msg = ex.ToString();
                return false;
            }
            finally
            {
                pingSender.Dispose();
            }
            
            // Column 0 is the test file path (BCMC) and column 1 the IC configuration path
            // (COPFile); if the barcode matches several rows, only the first is used.
            DataTable dt = this.GetTestFilePath(Barcode);

            if (dt.Rows.Count == 0)
            {
                Msg = "没有找到这个打印纸";
                return false;
            }
            string TestFile = Convert.ToString(dt.Rows[0][0]);
            string ICCongfigFile = Convert.ToString(dt.Rows[0][1]);
            // Only the test file path must be non-blank here; the IC configuration path goes to
            // Analysis unchecked.
            if (TestFile.Trim().Length == 0)
            {

                Msg = "测试文件不能为空";
                return false;
            }

            // The IC configuration file is fetched first; if that fails, the test file is not
            // attempted and Msg keeps the first failure.
            bool IsDownloaded = Analysis(ICCongfigFile, LocalICConfigPath,out Msg);
            if (!IsDownloaded)
            {
                return false;
            }

            IsDownloaded=Analysis(TestFile,LocalTestFilePath,out Msg);
            return IsDownloaded;
        }



        /// <summary>
        /// 解析文件路径，并从文件服务器下载到本地目录。
        /// </summary>
        /// <param name="TestFile"></param>
        /// <param name="LocalTestFilePath"></param>
        /// <param name="Msg"></param>
        private bool Analysis(string TestFile, string LocalTestFilePath, out string Msg)
        {
            Msg = "";
            // Split only on '/', so a path using backslashes stays one piece and is treated
            // entirely as the file name.
            string[] FileArray = TestFile.Split('/');

            string Path = "";

            //路径解析
            if (!Directory.Exists(LocalTestFilePath))
            {
                // CreateDirectory builds the whole missing folder chain, so the delete and
                // download below have a target directory.
                Directory.CreateDirectory(LocalTestFilePath);
            }
            // Element 0 and the last element are skipped, e.g. "root/A/B/t.txt" gives the FTP
            // directory "A/B/" and file name "t.txt"; a path with no '/' gives an empty directory
            // and the whole string as the name.
            for (int i = 1; i < FileArray.Length - 1; i++)
            {
                Path = Path + FileArray[i] + "/";
            }
            //先删除原来的。
            try
            {
                // Removes a stale local copy with the same name before downloading.
                if (System.IO.File.Exists((LocalTestFilePath + "/" + FileArray[FileArray.Length - 1])))
                {
                    System.IO.File.Delete(LocalTestFilePath + "/" + FileArray[FileArray.Length - 1]);
                }

                // For names containing "_ICCongi" a second local file is removed too: the name cut
                // by one character measured on its trimmed length, e.g. "ab_ICCongiX" also deletes
                // "ab_ICCongi".
                if (FileArray[FileArray.Length - 1].Contains("_ICCongi"))
                {
                    if (System.IO.File.Exists((LocalTestFilePath + "/" + FileArray[FileArray.Length - 1].Substring(0, FileArray[FileArray.Length - 1].Trim().Length - 1))))
                    {
                        System.IO.File.Delete(LocalTestFilePath + "/" + FileArray[FileArray.Length - 1].Substring(0, FileArray[FileArray.Length - 1].Trim().Length - 1));
                    }
                }
            }
            catch
            {
            }

            // Any error while deleting the old files is ignored, so the download is still
            // attempted.
            try
            {
                // Connects to the configured server in the directory parsed above, with the
                // configured login name and password.
                FtpTransfer.FtpFileTransfer ftp = new FtpTransfer.FtpFileTransfer(Properties.Settings.Default.ServerIP,
                                    Path,
                    Properties.Settings.Default.ServerLgionname,
                    Properties.Settings.Default.ServerLoginPassword);
                ftp.DownloadFile(LocalTestFilePath, FileArray[FileArray.Length - 1], out Msg);
            }
            catch (Exception ex)
            {
                Msg = ex.ToString();
                return false;
            }

            // Reached whenever no exception was thrown, whatever message DownloadFile left in Msg.
            return true;
        }


        /// <summary>
        /// 取得IC配置文件.
        /// </summary>
        /// <returns></returns>
        internal DataTable GetSuppliers()
        {
            // BCMC is built as test folder + '/' + file name + testType + ".refdes", and COPFile
            // as IC folder + '/' + file name; rows are limited to inspect method 2, IC entries
            // whose Classify equals the product name, and the product IDs written into the text.
            string sqlStr= string.Format(@" select Test.FilePath+ '/'+Test.FileName+Test.testType+'.refdes' BCMC,IC.FilePath /*FBLXFile*/
            +'/'+IC.FileName COPFile from [Product_ICconfig] IC Join [Product_TestFile] Test on Test.ProductID =IC.TestFileID   
            and Test.Inspectmethod IN(2) Join Product_General PN 
            on Test.ProductID =PN.ProductCode and IC.Classify=PN.ProductName
            /*where test.ProductID IN('A524E152DE6J', 'A521E712DEQJ')*/ where test.ProductID IN('LAA160Y318EF', 'LAA213Y24ELN', 'LAA213Y24ELN', 'LAA213Y24ELN', 'LAA213Y24ELN', 'LAA213Y24ELN', 'LAA213Y24ELN', 'LAA160Y318EF', 'LAA213Y22EGQ', 'LAA213Y22EGQ', 'LAA213Y291P3', 'LAA113Y161H7', 'LAA113Y161H7', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EW', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63', 'LAA160Y31N63','LAA117Y22ELM','LAA117Y22ELM', 'LAA117Y22ELM', 'LAA117Y22ELM', 'LAA117Y22ELM', 'LAA213Y29GXN', 'LAA213Y29GZ2', 'LAA213Y291P3', 'LAA213Y291P3', 'LAA213Y291P3', 'LAA213Y37EZ1', 'LAA213Y37EZ1', 'LAA213Y371FF', 'LAA213Y32E8R', 'LAA213Y29GW7', 'LAA213Y29GW7', 'LAA213Y37F40', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA160Y318EW', 'LAA213Y29GWH', 'LAA213Y32E67', 'LAA213Y32E67', 'LAA213Y32E67', 'LAA213Y32E67', 'LAA213Y32E67', 'LAA213Y32E67', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y22EGJ', 'LAA213Y32E6C', 'LAA213Y32E6C', 'LAA213Y32E6C', 'LAA213Y32E6C', 'LAA213Y32E6C', 'LAA213Y32E6C', 'LAA213Y37EZ3', 'LAA213Y37EZ3', 'LAA213Y37EZ3', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA213Y22ELE', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA113Y161HD', 'LAA113Y161HD', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA213Y22EGM', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA213Y32E6Y', 'LAA213Y32E6Y', 'LAA213Y32E6Y', 'LAA213Y32E6Y', 'LAA213Y32E6Y', 'LAA213Y32E6Y', 'LAA213Y37F07', 'LAA213Y37F07', 'LAA213Y37F07', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA117Y22ELP', 'LAA213Y37F31', 'LAA117Y22ELP', 'LAA213Y32E6B', 'LAA213Y29K8A', 'LAA213Y29K7P', 'LAA213Y22ELC', 'LAA117Y32ELH', 'LAA213Y37F36', 'LAA117Y22ELP', 'LAA213Y32E6F', 'LAA213Y32E6F', 'LAA213Y32EH5', 'LAA213Y32ELC', 'LAA213Y24EKE', 'LAA213Y449AU', 'LAA213Y449AU', 'LAA213Y37EZ3', 'LAA213Y37EZ3', 'LAA213Y22ELP', 'LAA213Y22ELP', 'LAA213Y22EGN', 'LAA213Y22EGN', 'LAA213Y22EGN', 'LAA213Y22EGN', 'LAA213Y22EGN', 'LAA213Y23EC5', 'LAA213Y23EC5', 'LAA213Y23E9A', 'LAA213Y23E9A', 'LAA213Y29GW7', 'LAA213Y32EJ2', 'LAA213Y32EJ2', 'LAA213Y32EJD', 'LAA213Y32EJD', 'LAA213Y522C2', 'LAA213Y522C4', 'LAA213Y37F22', 'LAA213Y291HC', 'LAA213Y321YY', 'LAA213Y37F22', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA117Y22ELN', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA113Y161J8', 'LAA213Y37EYP', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA117Y22EK0', 'LAA213Y29FM0', 'LAA213Y29FM0', 'LAA213Y29FM0', 'LAA213Y32EKL', 'LAA213Y32EKL', 'LAA213Y32EKL', 'LAA213Y32EKL', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EK9', 'LAA213Y32EHF', 'LAA213Y37EXM', 'LAA213Y37EXM', 'LAA213Y37EXM', 'LAA213Y371J0', 'LAA213Y32E8M', 'LAA213Y32E8M', 'LAA213Y32E8M', 'LAA213Y32E6V', 'LAA213Y32E6V', 'LAA213Y32EHA', 'LAA213Y32EHA', 'LAA160Y318JH', 'LAA213Y32EKH', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA160Y318EF', 'LAA213Y32GZ9', 'LAA213Y32GWL', 'LAA213Y32GWM', 'LAA213Y37H11', 'LAA213Y37H12', 'LAA213Y32GZA', ' ')");

            // No parameters are bound; the query text is complete as written.
            SqlParameter[] parameters ={
                                           };
            return  SqlHelper.GetTextDataSet(sqlStr,parameters).Tables[0];
        }

        /// <summary>
        /// 获取TestFilePaht,从数据库获取。
        /// </summary>
        private DataTable GetTestFilePath(string Barcode)
        {
            // The database holding the BarCode table is named by the HostName that
            // Dns.GetHostEntry returns for "localhost", inserted by string.Format; the other
            // tables resolve against the connection's current database.
            string sqlStr = string.Format(@"  SELECT Test.FilePath+'/'+Test.FileName BCMC,IC.FilePath +'/'+IC.FileName COPFile    
                FROM [{0}].[dbo].[BarCode] AS bc
                join Product_General as Pro
                on bc.ProductCode=pro.ProductCode join Product_TestFile as Test On Test.ProductID=Bc.ProductCode and Test.Inspectmethod IN (2)
                join Product_ICconfig as IC
                on Test.ProductID=IC.TestFileID 
                WHERE 1=1 AND bc.BarCode=@BarCode ", System.Net.Dns.GetHostEntry("localhost").HostName);
            List<SqlParameter> list = new List<SqlParameter>();
            // A null barcode is sent as an empty string rather than DBNull, so the comparison
            // still runs as an ordinary string match.
            list.Add(new SqlParameter("@BarCode", Barcode ?? string.Empty));

            return SqlHelper.GetTextDataSet(sqlStr, list.ToArray()).Tables[0];
        }

        internal DataTable GetDeals(string supplier)
        {
            // The query format comes from StringTable entry 1714, with supplier written directly
            // into its placeholder; no parameters are bound.
            string sqlStr = string.Format(StringTable.GetString(1714), supplier);
            SqlParameter[] parameters = new SqlParameter[0];
            return SqlHelper.GetTextDataSet(sqlStr, parameters).Tables[0];
        }

        internal DataTable GetFileCategories(string deal, string supplier, string model)
        {
            // Same pattern with StringTable entry 1966; deal, supplier and model fill placeholders
            // 0, 1 and 2.
            string sqlStr = string.Format(StringTable.GetString(1966), deal, supplier, model);
            SqlParameter[] parameters = new SqlParameter[0];
            return SqlHelper.GetTextDataSet(sqlStr, parameters).Tables[0];
        }

        internal DataTable GetModels(string deal, string supplier)
        {
            // Same pattern with StringTable entry 2294, filled with deal and supplier.
            string sqlStr = string.Format(StringTable.GetString(2294), deal, supplier);
            SqlParameter[] parameters = new SqlParameter[0];
            return SqlHelper.GetTextDataSet(sqlStr, parameters).Tables[0];
        }

        internal bool DownloadTestFile(string fileCategory, string deal, string supplier, string model, string LocalTestFilePath, out string Msg)
        {
            // Base query from StringTable entry 2558; each non-blank filter appends its own
            // StringTable fragment in the order supplier, file category, deal, model, e.g. only a
            // supplier adds just the 2914 fragment. All four arguments must be non-null because
            // each is trimmed.
            string sqlStr = StringTable.GetString(2558);
            SqlParameter[] parameters = new SqlParameter[0];
            string where = "";
            if (supplier.Trim().Length > 0)
            {
                where += string.Format(StringTable.GetString(2914), supplier);
            }
            if (fileCategory.Trim().Length > 0)
            {
                where += string.Format(StringTable.GetString(2972), fileCategory);
            }
            if (deal.Trim().Length > 0)
            {
                where += string.Format(StringTable.GetString(3036), deal);
            }
            if (model.Trim().Length > 0)
            {
                where += string.Format(StringTable.GetString(3100), model);
            }
            DataTable dt = SqlHelper.GetTextDataSet(sqlStr + where, parameters).Tables[0];
            if (dt.Rows.Count == 0)
            {
                Msg = "没有找到这个打印纸";
                return false;
            }
            // Takes the last returned row, reading the column whose name is StringTable entry
            // 3152.
            string TestFile = Convert.ToString(dt.Rows[dt.Rows.Count - 1][StringTable.GetString(3152)]);
            if (TestFile.Trim().Length == 0)
            {
                Msg = StringTable.GetString(3164);
                return false;
            }
            // Uses the same path parsing and local cleanup as LoadFile, leaving Analysis's message
            // in Msg.
            if (!Analysis(TestFile, LocalTestFilePath, out Msg))
            {
                return false;
            }
            return true;
        }
    }
}
