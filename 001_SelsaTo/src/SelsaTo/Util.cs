/*
 * Turns street addresses into coordinates, measures distances on the ellipsoid, tests points
 * against polygons, exports list views to CSV or Excel, uploads files over FTP, masks and cleans
 * phone and number text, and sends incoming orders either to automatic delivery requests or to a
 * shared confirmation window. All methods are static and sit in the partial Util class. Many of
 * them read settings from the MainManager.Instance singleton, such as cost kind, auto wait or link
 * flags, the masking bit and cached address coordinates. The UI helpers open WinForms dialogs, so
 * they must run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;


using System.Xml;
using System.IO;
using System.Drawing.Drawing2D;

using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace SelsaTo
{
    public partial class Util
    {
        /// <summary>
        /// Returns coordinates for an address, first from the cached AddrLatList and otherwise from
        /// a Google Places text search. It returns null when the search finds no result or the
        /// request fails before parsing. In distance cost mode every failure path, and a result
        /// that equals the configured shop point, also reports the address through
        /// SendNotifyErrorLatLng.
        /// </summary>
        public static SLatLngAddr ConvertAddressToLatLngGugle(string strAddr)
        {
            // The first cached entry whose m_strAddrMemo occurs anywhere in the address wins, and
            // no request is sent, so overlapping memos depend on list order.
            foreach (SAgencyAddrLatLng AddrLat in MainManager.Instance.AddrLatList)
            {
                if (strAddr.IndexOf(AddrLat.m_strAddrMemo) > -1)
                {
                    SLatLngAddr LatLng1 = new SLatLngAddr();
                    LatLng1.m_dLat = atof(AddrLat.m_strLat);
                    LatLng1.m_dLng = atof(AddrLat.m_strLng);
                    return LatLng1;
                }
            }

            // Drops everything after the lot marker 번지 and keeps the marker's two characters, for
            // example "A동 12번지 3층" becomes "A동 12번지". A marker at index 0 is left as is because
            // the test is i > 0.
            int i = strAddr.IndexOf("번지");
            if (i > 0)
            {
                strAddr = strAddr.Substring(0, i + 2);
            }
            SLatLngAddr LatLng = null;
            try
            {
                // The address is URL-encoded into the query string, and the response is read as
                // XML in Korean.
                string url = "https://maps.googleapis.com/maps/api/place/textsearch/xml?query=" + WebUtility.UrlEncode(strAddr) + "&language=ko&key=##KEY##";

                System.Net.WebRequest webReq = System.Net.WebRequest.Create(url);
                // A one-second timeout: a slow reply throws, and the outer catch treats it as a
                // failed lookup.
                webReq.Timeout = 1000;
                using (WebResponse webRes = webReq.GetResponse())
                using (XmlTextReader reader = new XmlTextReader(webRes.GetResponseStream()))
                {
                    // With the resolver cleared, the reader does not fetch external DTDs or
                    // entities named in the response.
                    reader.XmlResolver = null;
                    reader.ToString();
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    // ReadToFollowing only moves forward, so the reads below must stay in document
                    // order; only the first result element is used.
                    if (reader.ReadToFollowing("result"))
                    {
                        try
                        {
                            // The object is created before any parsing, so an exception later in
                            // this block returns a partly filled object, not null. Its address
                            // defaults to the truncated query.
                            LatLng = new SLatLngAddr();
                            LatLng.m_strAddr = strAddr;
                            // formatted_address is only looked for after a street_address element
                            // has been found, and it then overwrites it.
                            if (reader.ReadToFollowing("street_address"))
                            {
                                LatLng.m_strAddr = reader.ReadString();
                                if (reader.ReadToFollowing("formatted_address"))
                                {
                                    LatLng.m_strAddr = reader.ReadString();
                                }
                            }
                            if (reader.ReadToFollowing("geometry"))
                            {
                                if (reader.ReadToFollowing("location"))
                                {
                                    // Coordinates start at zero so that a missing lat or lng
                                    // element leaves a predictable value.
                                    LatLng.m_dLat = 0.0;
                                    LatLng.m_dLng = 0.0;
                                    reader.ReadToFollowing("lat");
                                    LatLng.m_dLat = atof(reader.ReadString());
                                    reader.ReadToFollowing("lng");
                                    LatLng.m_dLng = atof(reader.ReadString());
                                    // A result exactly equal to the configured shop coordinates is
                                    // reported as a suspect match, but only in distance cost mode.
                                    // It is still returned to the caller.
                                    if (MainManager.Instance.ConfigLat.m_dLat == LatLng.m_dLat &&
                                        MainManager.Instance.ConfigLat.m_dLng == LatLng.m_dLng &&
                                        MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
                                    {
                                        QuickServerPacketManager.SendNotifyErrorLatLng(strAddr);
                                    }
                                }
                            }
                        }
                        catch (System.Exception e)
                        {
                            Util.Output(e.ToString());
                            if (MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
                            {
                                QuickServerPacketManager.SendNotifyErrorLatLng(strAddr);
                            }
                        }
                    }
                    else
                    {
                        if (MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
                        {
                            QuickServerPacketManager.SendNotifyErrorLatLng(strAddr);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Util.Output(ex.ToString());
                if (MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
                {
                    QuickServerPacketManager.SendNotifyErrorLatLng(strAddr);
                }
            }
            // Null unless a result element was found.
            return LatLng;
        }

        /// <summary>
        /// Returns the distance in whole metres between two points, using one pass of Vincenty's
        /// inverse formula on the WGS-84 ellipsoid with lambda set to the plain longitude
        /// difference. The result is truncated toward zero, and a negative value is clamped to 0.
        /// </summary>
        public static int GetDistance(double P1_latitude, double P1_longitude, double P2_latitude, double P2_longitude)
        {
            // Identical inputs skip the trigonometry, because sin sigma would be 0 and the later
            // divisions would have nothing to work with.
            if (P1_latitude == P2_latitude && P1_longitude == P2_longitude)
            {
                return 0;
            }
            // Each coordinate is rounded to seven decimals through text and parsed back with atof,
            // for example 37.12345678 becomes "37.1234568". The rounded strings are also written
            // to Output.
            string strRounded = string.Format("{0:0.#######}", P1_latitude);

            P1_latitude = atof(strRounded);
            Output(strRounded);
            strRounded = string.Format("{0:0.#######}", P1_longitude);
            P1_longitude = atof(strRounded);
            Output(strRounded);
            strRounded = string.Format("{0:0.#######}", P2_latitude);
            P2_latitude = atof(strRounded);
            Output(strRounded);
            strRounded = string.Format("{0:0.#######}", P2_longitude);
            P2_longitude = atof(strRounded);
            Output(strRounded);

            double lat_P1 = P1_latitude * Math.PI / 180;
            double lon_P1 = P1_longitude * Math.PI / 180;
            double lat_P2 = P2_latitude * Math.PI / 180;
            double lon_P2 = P2_longitude * Math.PI / 180;

            // WGS-84 semi-minor axis b and semi-major axis a in metres, with flattening f; u²
            // below uses a² − b².
            double b_minor_axis = 6356752.31414091;
            double a_major_axis = 6378137.0000000000;
            double f_spherical = 0.0033528107;
            double longitude_Diff = lon_P2 - lon_P1;
            // Reduced latitudes U1 and U2, taken from atan((1 − f)·tan φ).
            double peqTemp = (1 - f_spherical) * Math.Tan(lat_P1);
            double tempU1 = Math.Atan(peqTemp);
            double sinU1 = Math.Sin(tempU1);
            double cosU1 = Math.Cos(tempU1);
            double peqTemp1 = (1 - f_spherical) * Math.Tan(lat_P2);
            double tempU2 = Math.Atan(peqTemp1);
            double sinU2 = Math.Sin(tempU2);
            double cosU2 = Math.Cos(tempU2);
            double t_lambda = longitude_Diff;
            // peqTemp2 is sin²σ and peqTemp3 is cos σ. t_delta holds tan σ, and sigma is later
            // taken as its arctangent.
            double peqTemp2 = cosU2 * Math.Sin(t_lambda) * cosU2 * Math.Sin(t_lambda) + (cosU1 * sinU2 - sinU1 * cosU2 * Math.Cos(t_lambda)) * (cosU1 * sinU2 - sinU1 * cosU2 * Math.Cos(t_lambda));
            double peqTemp3 = sinU1 * sinU2 + cosU1 * cosU2 * Math.Cos(t_lambda);
            double t_delta = ((Math.Sqrt(peqTemp2)) / peqTemp3);
            double t_sin_alpha = 0.0;
            // When sin σ is 0 (coincident or antipodal points) sin α is set to 0 to avoid dividing
            // by zero.
            if (peqTemp2 == 0) { t_sin_alpha = 0; }
            else { t_sin_alpha = (cosU1 * cosU2 * Math.Sin(t_lambda)) / (Math.Sqrt(peqTemp2)); }
            double t_cos_2_sigma_m = 0.0;
            // cos²α is written as cos(asin(sin α))². When it is 0, which happens on an equatorial
            // line, cos 2σm is set to 0.
            if ((Math.Cos(Math.Asin(t_sin_alpha)) * Math.Cos(Math.Asin(t_sin_alpha))) == 0) { t_cos_2_sigma_m = 0; }
            else { t_cos_2_sigma_m = peqTemp3 - (2 * sinU1 * sinU2) / (Math.Cos(Math.Asin(t_sin_alpha)) * Math.Cos(Math.Asin(t_sin_alpha))); }
            double t_uSquared = ((((Math.Cos(Math.Asin(t_sin_alpha))) * (Math.Cos(Math.Asin(t_sin_alpha)))) * (a_major_axis * a_major_axis - b_minor_axis * b_minor_axis)) / (b_minor_axis * b_minor_axis));
            // A and B are the series coefficients in u². Δσ below is the correction that is
            // subtracted from σ before scaling by b·A.
            double r_a = (1 + (t_uSquared / 16384) * (4096 + t_uSquared * (-768 + t_uSquared * (320 - 175 * t_uSquared))));
            double r_b = ((t_uSquared / 1024) * (256 + t_uSquared * (-128 + t_uSquared * (74 - 47 * t_uSquared))));
            double r_deltaSigma = r_b * Math.Sqrt(peqTemp2) * (t_cos_2_sigma_m + (r_b / 4) * (peqTemp3 * (-1 + 2 * t_cos_2_sigma_m * t_cos_2_sigma_m) - (r_b / 6) * t_cos_2_sigma_m * (-3 + 4 * peqTemp2) * (-3 + 4 * t_cos_2_sigma_m * t_cos_2_sigma_m)));
            double t_sAB = b_minor_axis * r_a * (Math.Atan(t_delta) - r_deltaSigma);
            // The cast truncates, so 1234.9 m becomes 1234.
            int iDis = (int)t_sAB;
            Output(t_sAB.ToString());
            if (iDis < 0)
            {
                iDis = 0;
            }
            return iDis;
        }

        /// <summary>
        /// Ray-casting test in which each edge that crosses the point's Lt line to the point's
        /// right flips the result. Edges run from poly[j] to poly[i] with j trailing i, so the
        /// closing edge from last to first is included. Example: square (Lt,Lg)
        /// (0,0),(10,0),(10,10),(0,10) and point (5,5): only edge (10,10)→(0,10) crosses at Lg 10
        /// &gt; 5, so the result is true. An empty list returns false.
        /// </summary>
        public static bool IsPointInPolygon(List<Loc> poly, Loc point)
        {
            int i, j;
            bool c = false;
            for (i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                // The half-open straddle test skips edges parallel to Lt, so the division below
                // never has a zero denominator. A vertex lying exactly on the ray is counted once.
                if ((((poly[i].Lt <= point.Lt) && (point.Lt < poly[j].Lt))
                  || ((poly[j].Lt <= point.Lt) && (point.Lt < poly[i].Lt)))
                  && (point.Lg < (poly[j].Lg - poly[i].Lg) * (point.Lt - poly[i].Lt)
                  / (poly[j].Lt - poly[i].Lt) + poly[i].Lg))
                    c = !c;
            }
            return c;
        }


        /// <summary>
        /// Asks for a .csv path, writes one header row of column titles and then one row per item,
        /// and opens the saved file. An empty list view produces an empty file with no header.
        /// </summary>
        public static void ListViewToCSV(ListView lv)
        {
            SaveFileDialog frmSave = new SaveFileDialog();
            frmSave.CreatePrompt = true;
            frmSave.OverwritePrompt = true;
            frmSave.DefaultExt = "*.csv";
            frmSave.Filter = "Excel Files (*.csv)|*.csv";
            DialogResult result = frmSave.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Written with the system default ANSI encoding and not appended (false), so
                    // an existing file is replaced.
                    using (CsvFileWriter writer = new CsvFileWriter(frmSave.FileName, false, System.Text.Encoding.Default))
                    {
                        for (int i = 0; i < lv.Items.Count; i++)
                        {
                            CsvRow row = new CsvRow();
                            for (int j = 0; j < lv.Items[i].SubItems.Count; j++)
                            {
                                // The header is written once, just before the first cell of the
                                // first item. Its width is that item's sub-item count, so columns
                                // beyond it are left out of the header.
                                if (i == 0 && j == 0)
                                {
                                    CsvRow row2 = new CsvRow();
                                    for (int k = 0; k < lv.Items[i].SubItems.Count; k++)
                                    {
                                        row2.Add(String.Format(lv.Columns[k].Text));
                                    }
                                    writer.WriteRow(row2);
                                }
                                row.Add(String.Format(lv.Items[i].SubItems[j].Text));
                            }
                            writer.WriteRow(row);
                        }
                    }
                    // Runs only if writing succeeded; any failure goes to the message below.
                    Util.ProcessStart(frmSave.FileName);
                }
                catch (System.Exception e)
                {
                    Util.MessageBoxShow("파일 저장을 실패 하였습니다." + e.ToString(), "확   인",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        /// Asks for an .xls path, fills a new worksheet through Excel COM automation with a header
        /// row and one row per item, saves it, and then shows Excel. Excel must be installed for
        /// the COM class to be created.
        /// </summary>
        public static void ListViewToExcel(ListView lv)
        {
            SaveFileDialog frmSave = new SaveFileDialog();
            frmSave.CreatePrompt = true;
            frmSave.OverwritePrompt = true;
            frmSave.DefaultExt = "*.xls";
            frmSave.Filter = "Excel Files (*.xls)|*.xls";
            DialogResult result = frmSave.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Missing.Value fills every optional COM argument that is left at its default.
                    Object oMiss = System.Reflection.Missing.Value;
                    Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                    Microsoft.Office.Interop.Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(oMiss);
                    Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet;
                    xlWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkBook.Worksheets.Add(oMiss, oMiss, oMiss, oMiss);
                    xlApp.Visible = false;

                    int iCol = 0;
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        for (int j = 0; j < lv.Items[i].SubItems.Count; j++)
                        {
                            // Cells are placed by each column's DisplayIndex, so the sheet follows
                            // the on-screen column order, not the declaration order.
                            iCol = lv.Columns[j].DisplayIndex;

                            // Header formatting happens only while the first item is written. With
                            // no items, the header is never created and an empty sheet is saved.
                            if (i == 0)
                            {
                                xlWorkSheet.Cells[1, iCol + 1] = lv.Columns[j].Text;
                                // Hidden list-view columns (width 0) stay hidden. Other widths are
                                // divided by 7 to turn pixels into rough character widths, for
                                // example 140 px becomes 20.
                                if (lv.Columns[j].Width == 0)
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).ColumnWidth = 0;
                                }
                                else
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).ColumnWidth = (lv.Columns[j].Width / 7);
                                }
                                ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).Font.Size = 12;
                                ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).Font.Bold = true;
                                ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                                ((Microsoft.Office.Interop.Excel.Range)xlWorkSheet.Cells[1, iCol + 1]).RowHeight = 23;
                            }
                            // Data starts on sheet row 2 under the header, and Excel cells are
                            // 1-based.
                            xlWorkSheet.Cells[i + 2, iCol + 1] = lv.Items[i].SubItems[j].Text;
                        }
                    }

                    // Saved in the classic workbook format to match the .xls extension.
                    xlWorkBook.SaveAs(frmSave.FileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlWorkbookNormal, oMiss, oMiss, oMiss, oMiss,
                                        Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, oMiss, oMiss, oMiss,
                                        oMiss, oMiss);
                    // Excel is made visible after saving so the user sees the result; only the
                    // application object is released.
                    xlApp.Visible = true;
                    if (Marshal.IsComObject(xlApp))
                        Marshal.ReleaseComObject(xlApp);
                }
                catch (COMException ex)
                {
                    // Only this specific COM error code gets the "file is open or in use" message;
                    // other COM exceptions show nothing.
                    if (ex.ErrorCode == -2146827284)
                    {
                        Util.MessageBoxShow(frmSave.FileName + "\r\n파일은 현재 열려있거나 사용중입니다. \r\n 파일을 닫아 주세요.", "확   인",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (System.Exception e)
                {
                    Util.MessageBoxShow("파일 저장을 실패 하였습니다." + e.ToString(), "확   인",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Scales an image to fit inside s while keeping its aspect ratio, enlarging small images
        /// too. Example: 800×600 into 400×400 gives ratios 0.5 and 0.667, the smaller is used, and
        /// the result is 400×300. The caller owns and disposes the new bitmap.
        /// </summary>
        public static Image ResizeImage(Image image, Size s)
        {
            int maxWidth = s.Width, maxHeight = s.Height;
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            var ratio = Math.Min(ratioX, ratioY);

            // Casting to int truncates, so a side can lose up to one pixel.
            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);

            using (var graphics = Graphics.FromImage(newImage))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }

        public static void FtpUploadFile(string sourceFile, string targetFile)
        {
            try
            {
                string userName = "ftpuser";
                string password = "##FTP_PASSWORD##";

                FtpWebRequest request = (FtpWebRequest)System.Net.WebRequest.Create(targetFile);
                // A null proxy makes the request connect directly instead of through the system
                // proxy.
                request.Proxy = null;
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.UseBinary = true;
                request.KeepAlive = false;
                request.Credentials = new NetworkCredential(userName, password);
                request.UsePassive = true;

                FileInfo fileInfo = new FileInfo(sourceFile);
                FileStream sourceStream = fileInfo.OpenRead();

                // ContentLength is set from the file size before the request stream is opened.
                request.ContentLength = fileInfo.Length;
                const int bufferLength = 2048;
                byte[] buffer = new byte[bufferLength];

                int bytesRead;
                try
                {
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        // Copies in 2048-byte chunks until Read returns 0, which marks the end of
                        // the file.
                        bytesRead = sourceStream.Read(buffer, 0, bufferLength);
                        while (bytesRead != 0)
                        {
                            requestStream.Write(buffer, 0, bytesRead);
                            bytesRead = sourceStream.Read(buffer, 0, bufferLength);
                        }
                        requestStream.Close();
                        sourceStream.Close();
                    }
                }
                catch (Exception e)
                {
                    MessageBoxShow(e.ToString(), "Util");
                }

                // Reached even after a failed write above, so the server's final reply or error is
                // still shown.
                FtpWebResponse webResponse = (FtpWebResponse)request.GetResponse();

                if (webResponse != null)
                {
                    MessageBoxShow(webResponse.StatusDescription, "Util");
                }
            }
            catch (Exception e)
            {
                MessageBoxShow(e.ToString(), "Util");
            }
        }

        /// <summary>
        /// Shows the message in the app's own modal FormMessageDialog. The constructor takes the
        /// caption first, the reverse of this method's order.
        /// </summary>
        public static DialogResult FormMessageBoxShow(string strMsg, string strCaption)
        {
            FormMessageDialog dlg = new FormMessageDialog(strCaption, strMsg);
            return dlg.ShowDialog();
        }

        /// <summary>
        /// Same dialog as FormMessageBoxShow: the two-argument overload uses the custom form, while
        /// the overloads with buttons use the standard MessageBox.
        /// </summary>
        public static DialogResult MessageBoxShow(string strMsg, string strCaption)
        {

            FormMessageDialog dlg = new FormMessageDialog(strCaption, strMsg);
            return dlg.ShowDialog();
        }

        public static DialogResult MessageBoxShow(string strMsg, string strCaption, MessageBoxButtons mbButton)
        {
            return MessageBox.Show(strMsg, strCaption, mbButton, MessageBoxIcon.None);
        }

        public static DialogResult MessageBoxShow(string strMsg, string strCaption, MessageBoxButtons mbButton, MessageBoxIcon mbIcon)
        {
            return MessageBox.Show(strMsg, strCaption, mbButton, mbIcon);
        }

        public static void MakeFTPDir(string ftpAddress, string pathToCreate, string login, string password, byte[] fileContents, string ftpProxy)
        {
            FtpWebRequest ftp = null;
            Stream ftpstream = null;
            string[] subDirs = pathToCreate.Split('/');

            var currentDir = string.Format(@"ftp://{0}", ftpAddress);
            foreach (var subDir in subDirs)
            {
                try
                {
                    currentDir = currentDir + "/" + subDir;
                    ftp = (FtpWebRequest)FtpWebRequest.Create(currentDir);
                    ftp.Method = WebRequestMethods.Ftp.MakeDirectory;
                    ftp.UseBinary = true;
                    ftp.Credentials = new NetworkCredential(login, password);
                    // The response is fetched and closed only to run the command and free the
                    // connection; its body is not read.
                    var ftpResponse = (FtpWebResponse)ftp.GetResponse();
                    ftpstream = ftpResponse.GetResponseStream();
                    ftpstream.Close();
                    ftpResponse.Close();
                }
                catch (Exception ex)
                {
                    Util.Output(ex.ToString());
                }
            }
        }

        /// <summary>
        /// If the first space-separated word is one of the listed province names, removes "name "
        /// and returns the rest. Example: "경기도 성남시 분당구" becomes "성남시 분당구". Replace removes every
        /// occurrence of "name ", not only the leading one. Split always returns at least one
        /// element, so strSplit[0] exists even for "".
        /// </summary>
        public static string ReplaceAddrSido(string strComp)
        {
            string[] SidoArr = { "서울특별시", "경기도", "충청남도", "충청북도", "인천광역시", "부산광역시"
                ,"경상남도", "전라남도", "경상북도", "전라북도", "강원도"};
            string[] strSplit = strComp.Split(' ');
            foreach (string strSido in SidoArr)
            {
                if (strSplit[0] == strSido)
                {
                    return strComp.Replace(strSido + " ", "");
                }
            }
            return strComp;
        }

        /// <summary>
        /// Like ReplaceAddrSido but with a shorter province list, and it handles two addresses
        /// joined by the first comma on their own. Example: "서울특별시 강남구,경기도 성남시" becomes "강남구,성남시".
        /// A comma with nothing after it returns only the first part, without the comma.
        /// </summary>
        public static string ReplaceAddrSido2(string strComp)
        {
            string[] SidoArr = { "서울특별시", "경기도", "충청남도", "충청북도", "인천광역시", "부산광역시" };
            string strAddr = strComp;
            string strAddr2 = "";
            int iAddrIndex = strComp.IndexOf(',');
            if (iAddrIndex > -1)
            {
                strAddr = strComp.Substring(0, iAddrIndex);
                strAddr2 = strComp.Substring(iAddrIndex + 1);
            }
            string[] strSplit = strAddr.Split(' ');
            foreach (string strSido in SidoArr)
            {
                if (strSplit[0] == strSido)
                {
                    // Skips the province name and the space after it, so only a leading match is
                    // removed.
                    strAddr = strAddr.Substring(strSido.Length + 1);
                    break;
                }
            }

            if (strAddr2.Length > 0)
            {
                string[] str2Split = strAddr2.Split(' ');
                foreach (string strSido in SidoArr)
                {
                    if (str2Split[0] == strSido)
                    {
                        strAddr2 = strAddr2.Substring(strSido.Length + 1);
                        break;
                    }
                }
                return strAddr + "," + strAddr2;
            }
            else
            {
                return strAddr;
            }
        }

        /// <summary>
        /// Opens a modeless FormDriverArrive for the driver and the given seconds, then returns at
        /// once.
        /// </summary>
        public static void ShowDriverArrive(string strDriver, int nSecond)
        {
            FormDriverArrive sfm = new FormDriverArrive(strDriver, nSecond);
            sfm.Show();
        }

        /// <summary>
        /// Sends an incoming order down one of three paths: a return form for some app orders, an
        /// automatic delivery request when auto wait or auto link is on and bPopup is false, or the
        /// shared FormOrderConfirm window. The address controls and selection on the main form are
        /// always reset first. bAct false only drops the confirmation window reference.
        /// </summary>
        public static void OrderApi(bool bAct, SOrderList order, bool bPopup)
        {
            MainManager.Instance.FrmMain.FrmMainOrder.InitControlAddr();
            MainManager.Instance.SelectedID = 0;
            MainManager.Instance.SelectedState = 0;

            if (bAct == false)
            {
                _formOrderConfirm = null;
                return;
            }

            // Orders from these two accept names with local state "0" open a return form instead;
            // state "4" is ignored completely.
            if ((order.m_strAcceptName == "주문앱") || (order.m_strAcceptName == "와따"))
            {
                if (order.m_strLocalState == "0")
                {
                    FormOrderReturn frm = new FormOrderReturn(order);
                    frm.Show();
                    return;
                }
                else if (order.m_strLocalState == "4")
                {
                    return;
                }
            }

            if (!bPopup)
            {
                if ((MainManager.Instance.AutoWait == 1) ||
                    (MainManager.Instance.AutoLink == 1))
                {

                    // The shop's call limit is checked before any cost work. L001 is the daily
                    // limit and L002 the monthly one, and both stop the order with a message.
                    string str = jsonShopCallLimit();
                    if (str == "L001")
                    {
                        MessageBoxShow("더이상 배달을 접수할 수 없습니다.\n\n배달대리점에 문의하세요!", "1일 접수 콜수 제한", MessageBoxButtons.OK);
                        return;
                    }
                    else if (str == "L002")
                    {
                        MessageBoxShow("더이상 배달을 접수할 수 없습니다.\n\n배달대리점에 문의하세요!", "월간 접수 콜수 제한", MessageBoxButtons.OK);
                        return;
                    }

                    SLatLngAddr LatLngAddr = new SLatLngAddr();

                    // The address is split at the first comma. Both parts are passed to
                    // CallDelivery; without a comma both hold the whole address.
                    int iIndex = order.m_strAddr1.IndexOf(",");
                    string strAddr = order.m_strAddr1;
                    string strAddr1 = order.m_strAddr1;
                    if (iIndex > -1)
                    {
                        strAddr = order.m_strAddr1.Substring(0, iIndex);
                        strAddr1 = order.m_strAddr1.Substring(iIndex + 1);
                    }
                    // The second address line is appended to the memo after a '/', so the memo
                    // sent on carries both.
                    order.m_strAddrMemo = order.m_strAddrMemo + "/" + order.m_strAddr2;
                    // The sum is cast to byte, so it must stay within 0..255. For example 250 + 10
                    // would keep only the low 8 bits and give 4.
                    order.m_byReqTime = (byte)(MainManager.Instance.ShopOrderReqTime + MainManager.Instance.AgencyOrderDelayTime);

                    int iDist = MainManager.Instance.GetOrderDistCostMax();
                    int iDist1 = order.m_iDist;
                    // iDist1 is the distance scaled by DistRate. Costs below are still computed
                    // from the unscaled order.m_iDist.
                    if (MainManager.Instance.DistRateType > 0)
                    {
                        iDist1 = (int)(((double)iDist1) * MainManager.Instance.DistRate);
                    }

                    string strGubun = "";
                    string strAreaName = "";

                    // Shop cost depends on ShopCostKind. Area kinds lazily load the area cost
                    // table when it is missing or empty. The combined kinds first compute a base
                    // from distance or dong, then pass it to GetAreaCost as the fallback, and also
                    // write the matched area name into the order.
                    if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA)
                    {
                        if (MainManager.Instance.AreaCostDetail == null ||
                            MainManager.Instance.AreaCostDetail.Length < 1)
                        {
                            jsonShopAreaCostDtl();
                        }
                        order.m_iCostShop = MainManager.Instance.GetAreaCost(
                            order.m_dLat, order.m_dLng, ref strAreaName, ref strGubun, MainManager.Instance.CostDefault);
                    }
                    else if (MainManager.Instance.ShopCostKind == Define.M_COST_DIST)
                    {
                        order.m_iCostShop = MainManager.Instance.GetOrderDistCost(
                            order.m_iDist, iDist, true);
                    }
                    else if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DIST ||
                             MainManager.Instance.ShopCostKind == Define.M_COST_DIST_AREA ||
                             MainManager.Instance.ShopCostKind == Define.M_COST_AREA_SELECT)
                    {
                        if (MainManager.Instance.AreaCostDetail == null ||
                            MainManager.Instance.AreaCostDetail.Length < 1)
                        {
                            jsonShopAreaCostDtl();
                        }
                        order.m_iCostShop = MainManager.Instance.GetOrderDistCost(
                            order.m_iDist, MainManager.Instance.CostDefault, true);
                        order.m_iCostShop = MainManager.Instance.GetAreaCost(
                            order.m_dLat, order.m_dLng, ref order.m_strAreaName, ref strGubun, order.m_iCostShop);

                    }
                    else if (MainManager.Instance.ShopCostKind == Define.M_COST_AREA_DONG ||
                             MainManager.Instance.ShopCostKind == Define.M_COST_DONG_AREA ||
                             MainManager.Instance.ShopCostKind == Define.M_COST_DONG_SELECT)
                    {
                        if (MainManager.Instance.AreaCostDetail == null ||
                            MainManager.Instance.AreaCostDetail.Length < 1)
                        {
                            jsonShopAreaCostDtl();
                        }
                        order.m_iCostShop = jsonShopDongCost(order.m_strAddr1,
                            MainManager.Instance.CostDefault);
                        order.m_iCostShop = MainManager.Instance.GetAreaCost(
                            order.m_dLat, order.m_dLng, ref order.m_strAreaName, ref strGubun, order.m_iCostShop);
                    }
                    else if (MainManager.Instance.ShopCostKind == Define.M_COST_DONG)
                    {
                        string[] addr = order.m_strAddr1.Split(' ');
                        if (addr.Length > 0)
                        {
                            order.m_iCostShop = jsonShopDongCost(order.m_strAddr1, order.m_iCostShop);
                        }
                        else
                        {
                            order.m_iCostShop = MainManager.Instance.CostDefault;
                        }
                    }
                    else
                    {
                        order.m_iCostShop = MainManager.Instance.CostDefault;
                    }
                    // The agency extra cost and its code come from two calls with the same inputs.
                    // An extra cost is kept only when the code is non-zero.
                    order.m_iCostExtra = jsonAgencyExtraCost(Define.atoi(order.m_strOrderMoney),
                        order.m_iCostShop, order.m_strAddrMemo,
                        order.m_uid == 0 ? "" : Convert.ToString(order.m_uid));
                    order.m_iExtraCode = jsonAgencyIsExtra(Define.atoi(order.m_strOrderMoney),
                        order.m_iCostShop, order.m_strAddrMemo,
                        order.m_uid == 0 ? "" : Convert.ToString(order.m_uid));

                    if (order.m_iCostExtra > 0)
                    {
                        if (order.m_iExtraCode == 0)
                        {
                            order.m_iCostExtra = 0;
                        }
                    }

                    // Undoes the DistRate scaling. For example 1000 m at rate 1.2 becomes 1200 and
                    // then 1200 / 1.2 = 1000 again, though truncation can lose a metre.
                    if (MainManager.Instance.DistRateType > 0)
                    {
                        order.m_iDist = (int)(((double)iDist1) / MainManager.Instance.DistRate);
                    }
                    else
                    {
                        order.m_iDist = iDist1;
                    }

                    bool bReq = false;
                    // A request is only made for the dong or default cost kinds, which need no
                    // coordinates, or when both coordinates are positive. Otherwise the method
                    // returns without sending anything.
                    if ((MainManager.Instance.ShopCostKind == Define.M_COST_DONG) ||
                         (MainManager.Instance.ShopCostKind == Define.M_COST_DEFAULT) ||
                         ((order.m_dLat > 0) && (order.m_dLng > 0)))
                    {
                        order.m_strLocalState = "2";
                        bReq = true;
                    }
                    if (bReq)
                    {
                        int iOrderNo = order.m_uid;
                        // Maps payment types 0–3 to pay states "3", "1", "5", "6". Any other type
                        // keeps its current pay state.
                        switch (order.m_byPayType)
                        {
                            case 0:
                                order.m_strPayState = "3";
                                break;
                            case 1:
                                order.m_strPayState = "1";
                                break;
                            case 2:
                                order.m_strPayState = "5";
                                break;
                            case 3:
                                order.m_strPayState = "6";
                                break;
                        }

                        // The second assignment decides the value: bWait is true whenever auto
                        // link is off.
                        bool bWait = MainManager.Instance.AutoWait == 1;
                        bWait = MainManager.Instance.AutoLink != 1;
                        // Delivery is only requested when the accept name has more than one
                        // character.
                        if ((order.m_strAcceptName.Length > 1))
                        {
                            if (CallDelivery(order, bWait, strAddr, strAddr1, (MainManager.Instance.AutoWait == 1) ||
                    (MainManager.Instance.AutoLink == 1)))
                            {
                                // "wait" registers the order as waiting. Auto link switches it to
                                // "set".
                                string strW = "wait";
                                if (MainManager.Instance.AutoLink == 1)
                                {
                                    strW = "set";
                                }

                                // Registration is tried up to three times. Result 1 refreshes the
                                // order list for the order's m_strBaeminOrderNo and stops, −1
                                // stops without retrying, and any other value retries.
                                for (int i = 0; i < 3; i++)
                                {
                                    int iResult = jsonOrderListApi2(strW, MainManager.Instance.SpCode,
                                        order.m_strAddrMemo, order.m_strCustomerTel,
                                        Util.atoi(order.m_strRestMoney),
                                        iOrderNo, order.m_strOrderPaper,
                                        0, order.m_strShopMemo, order.m_strAcceptName,
                                        order.m_dLat.ToString(), order.m_dLng.ToString(),
                                        order.m_strBaeminOrderNo, order.m_byPayType);
                                    if (iResult == 1)
                                    {
                                        jsonShopOrderApiList(order.m_strBaeminOrderNo);
                                        return;
                                    }
                                    else if (iResult == -1)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // The automatic path never falls through to the confirmation window, even when
                    // nothing was sent.
                    return;
                }
            }

            // One shared confirmation window is reused across orders and created on first use.
            if (_formOrderConfirm == null)
            {
                _formOrderConfirm = new FormOrderConfirm();
            }

            // A window that is not active is loaded and shown while busy is true. An active one
            // gets the order added through NewOrder and is brought to the front.
            if (_formOrderConfirm.bActivated == false)
            {
                _formOrderConfirm.SetOrder(order);
                busy = true;
                _formOrderConfirm.Show();
                busy = false;
            }
            else
            {
                _formOrderConfirm.SetOrder(order);
                _formOrderConfirm.NewOrder(order);
                _formOrderConfirm.BringToFront();
            }
        }

        /// <summary>
        /// Updates the label of the shared _formCenterMsg and then closes it. That form must
        /// already exist.
        /// </summary>
        public static void CloseCenterMsgBox(String strMsg)
        {
            _formCenterMsg.setLabel(strMsg);
            _formCenterMsg.Close();
        }

        /// <summary>
        /// Modeless message form that returns at once; the caller gets no result.
        /// </summary>
        public static void ShowMsgBox(String strMsg)
        {
            frmMsgBox frm = new frmMsgBox(strMsg);
            frm.Show();
        }

        public static void ShowMsgBox(String strMsg, string title)
        {

            frmMsgBox frm = new frmMsgBox(strMsg, title);
            frm.Show();
        }

        /// <summary>
        /// The extra argument 1 chooses the form's centred variant, and the form is also placed in
        /// the centre of the screen.
        /// </summary>
        public static void ShowMsgBoxCenter(String strMsg)
        {
            frmMsgBox frm = new frmMsgBox(strMsg, 1);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Show();
        }

        public static void ShowMsgBoxCenter(String strMsg, string strTitle)
        {
            frmMsgBox frm = new frmMsgBox(strMsg, 1, strTitle);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Show();
        }

        /// <summary>
        /// Returns atoi of the text when it is made only of digits and commas, optionally with "원",
        /// and 0 otherwise. "1,000원" counts 4 digits, 1 comma and 1 for 원, which equals its length
        /// 6, so it is converted. "원" is counted once however often it appears, so "12원원" counts 3
        /// against length 4 and gives 0.
        /// </summary>
        public static int IsAccount(string str)
        {
            int nRet = 0;
            int iNumberChars = 0;
            if (str == null)
            {
                return 0;
            }
            if (str == "")
            {
                return 0;
            }
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                if ((ch >= '0') && (ch <= '9'))
                {
                    iNumberChars++;
                }
                else if (ch == ',')
                {
                    iNumberChars++;
                }
            }
            int charIndex = str.IndexOf("원");
            if (charIndex > -1)
            {
                iNumberChars++;
            }
            if (iNumberChars == str.Length)
            {
                nRet = Util.atoi(str);
            }
            return nRet;
        }

        /// <summary>
        /// Once more than four dashes have been seen in total, not necessarily in a row, inserts a
        /// newline and a fixed marker string before the next character that is neither a dash nor a
        /// newline. This happens only once. Example: "-----abc" becomes "-----", newline, marker,
        /// "abc". A newline is always appended, except for an empty input, which is returned
        /// unchanged.
        /// </summary>
        public static string ReplaceLineToEnter(string src)
        {
            bool bLine = false;
            bool bComma = false;
            string desStr = "";
            int iBlank = 0;
            if (src == "")
            {
                return src;
            }
            for (int index = 0; index < src.Length; index++)
            {
                if (src[index] == '-')
                {
                    desStr += src[index];
                    bLine = true;
                    iBlank++;
                }
                else if ((iBlank > 4) &&
                    (bLine != false) &&
                    (bComma == false) &&
                    (src[index] != '\n'))
                {
                    desStr += "\n";
                    desStr += "2aE!MB";
                    desStr += src[index];
                    bComma = true;
                }
                else
                {
                    desStr += src[index];
                }
            }
            return desStr + '\n';
        }

        /// <summary>
        /// When bit value 8 of JalririxLink is set, replaces every ASCII digit with '*', for
        /// example "010-1234" becomes "***-****". Otherwise the text is returned unchanged.
        /// </summary>
        public static string MaskingNumber(string src)
        {
            if ((MainManager.Instance.JalririxLink & 8) == 0)
            {
                return src;
            }
            string desStr = "";
            for (int index = 0; index < src.Length; index++)
            {
                if (src[index] >= '0' && src[index] <= '9')
                {
                    desStr += "*";
                }
                else
                {
                    desStr += src[index];
                }
            }
            return desStr;
        }

        /// <summary>
        /// Maps each byte to the char with the same code (0–255), one character per byte. An empty
        /// array gives an empty string.
        /// </summary>
        public static string PrivateToString(byte[] bytes)
        {
            string output = string.Empty;
            foreach (byte b in bytes)
                output += (char)b;
            return output;
        }

        /// <summary>
        /// Masks the middle of a phone number when bit value 8 of JalririxLink is set. With at
        /// least two dashes it keeps the first and third parts, for example "010-1234-5678" becomes
        /// "010-****-5678", and any later parts are dropped.
        /// </summary>
        public static string MaskingPhone(string src)
        {
            if ((MainManager.Instance.JalririxLink & 8) == 0)
            {
                return src;
            }
            // One extra byte stays 0 and is trimmed at the end. Characters above 0x7F are cast to
            // one byte and come back from the ASCII decoder as '?'.
            byte[] dest = new byte[src.Length + 1];
            string[] delimiter = { "-" };
            string[] input = src.Split(delimiter, StringSplitOptions.None);
            string desStr = "";

            if (input.Length > 2)
            {
                desStr = input[0];
                desStr += "-****-";
                desStr += input[2];
            }
            else
            {
                int nSize = src.Length;
                if (nSize > 3)
                {
                    for (int index = 0; index < nSize; index++)
                    {
                        // Masks the four characters that end four before the last one:
                        // "01012345678" (length 11) masks indices 3..6 and gives "010****5678".
                        // For length 5 only index 0 falls in range, so "12345" becomes "*2345".
                        if (index >= nSize - 8 && index <= nSize - 5)
                            dest[index] = (byte)'*';
                        else
                            dest[index] = (byte)src[index];
                    }
                    desStr = System.Text.Encoding.ASCII.GetString(dest);
                }
                else
                {
                    // Three characters or fewer are masked completely.
                    for (int index = 0; index < nSize; index++)
                        dest[index] = (byte)'*';

                    desStr = System.Text.Encoding.ASCII.GetString(dest);
                }
            }
            desStr = desStr.TrimEnd(new[] { ' ', (char)0 });
            return desStr;
        }

        /// <summary>
        /// Collects at most nMaxDigits ASCII digits from the text and drops everything else.
        /// Example: ("(02) 123-4567", 5) gives "02123". With nMaxDigits of 0 or less the loop stops
        /// after the first character, keeping it only if it is a digit. Null and "" give "".
        /// </summary>
        public static string GetNumberString(string str, int nMaxDigits)
        {
            if (str == null)
            {
                return "";
            }
            if (str == "")
            {
                return "";
            }
            string strRet = "";
            // The unused tail of the buffer stays 0 and is trimmed after decoding.
            byte[] dest = new byte[str.Length + 1];
            int len = str.Length;
            int ck = 0;

            for (int i = 0; i < len; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                    dest[ck++] = (byte)(str[i]);
                }
                if (ck >= nMaxDigits)
                {
                    break;
                }
            }
            strRet = System.Text.Encoding.ASCII.GetString(dest);
            return strRet.TrimEnd(new[] { (char)0 });
        }

        /// <summary>
        /// Checks only the first character, so "1abc" is true and "a123" is false.
        /// </summary>
        public static bool isNumber(string str)
        {
            if (str == null) return false;
            if (str == "") return false;
            if (str[0] >= '0' && str[0] <= '9')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when every character is a digit or '-', so "---" also passes. Null and "" are
        /// false.
        /// </summary>
        public static bool isPhoneNumber(string str)
        {
            if (str == null) return false;
            if (str == "") return false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] >= '0' && str[i] <= '9')
                {
                }
                else
                {
                    if (str[i] != '-') return false;
                }
            }
            return true;
        }
    }
}
