/*
 * Gets a session string from a server by posting credentials, picks upload candidates in a
 * directory by file name and extension, posts files to a URL and deletes files. The methods share
 * no state. GetSession, bUploadFile and bDelFile catch errors and report them as an empty string
 * or false.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

namespace DraviRa
{
	class SUploader
	{
		private WebClient myWebClient;

		public SUploader()
		{
			this.myWebClient = new WebClient();
		}

		// Aktuelle SessionID holen
		public string GetSession(string strURL,string strUSER,string strPASSWORT)
		{
			string strRet="";

			// Any empty argument skips the request and returns "".
			if( (strURL!="") && (strUSER!="") && (strPASSWORT!="") )
			{
				// The path is appended as is, so strURL must already end with its separator.
				strURL+="module/allgemein/get_session.php?";
				try
				{
					ASCIIEncoding encoding=new ASCIIEncoding();
					string postData ="USERNAME="+Uri.EscapeDataString(strUSER);
                    postData += "&PASSWORT=" + Uri.EscapeDataString(strPASSWORT);
                    postData += "&REMOTE_LOGIN=ja";
					byte[] data = encoding.GetBytes(postData);

					// Prepare web request...
					HttpWebRequest myRequest =
						(HttpWebRequest)WebRequest.Create(strURL);
					myRequest.Method = "POST";
					myRequest.ContentType = "application/x-www-form-urlencoded";
					myRequest.ContentLength = data.Length;
					Stream newStream = myRequest.GetRequestStream();
					// Send the data.
					newStream.Write(data,0,data.Length);
					newStream.Close();

					// get response stream...
					using(StreamReader sr=new StreamReader(myRequest.GetResponse().GetResponseStream()))
					{
						strRet=sr.ReadToEnd();
					}
					
					// A reply shorter than five characters makes Substring throw, and the catch
					// also turns that into "".
					if(strRet.Substring(0,5)=="ERROR")
					{
						strRet="";
					}
				}
				catch
				{
					strRet="";
				} // try ... catch
			}

			return(strRet);
		}

		// Liste von Files lesen
		public FileInfo[] sGetFiles(string sDir)
		{
			DirectoryInfo d = new DirectoryInfo(sDir);
			return d.GetFiles();
		}

		// Alle zu sendenden Uploads im Verzeichnis erfassen
		public ArrayList getUploadFiles(string sPath)
		{
			FileInfo[] fl = sGetFiles(sPath);
			ArrayList subFiles = new ArrayList();

			foreach(FileInfo fi in fl)
			{
				// A name passes only if it starts with four or more digits, an optional "-ocr", a
				// dot and two to four letters, so "12345-ocr.pdf" passes and "123.pdf" does not.
				// The pattern is not anchored at the end.
				if((!fi.Extension.ToLower().Contains("php"))
					&&(fi.Extension.ToLower()!=".bat") 
					&&(fi.Extension.ToLower()!=".exe") 
					&&(fi.Extension.ToLower()!=".pif")
					&&(fi.Extension.ToLower()!=".cmd")
					&&Regex.Match(fi.Name, @"^[0-9]{4,}(-ocr)?\.[a-zA-Z]{2,4}").Success
				  )
				{
	   				subFiles.Add(fi.FullName);
				}

			} // foreach(FileInfo fi in fl)

			return(subFiles);
		}

		// put Datei auf Server
		public bool bUploadFile( string sFile, string sURL)
		{
			WebClientEx cEx;

			try
			{
				Console.WriteLine(sURL);
				cEx = new WebClientEx();
				cEx.Timeout = 1000 * 60 * 60;
				cEx.Headers.Add("Content-Type", "binary/octet-stream");
				byte[] responseArray = cEx.UploadFile(sURL, "POST", sFile);
				Console.WriteLine(Encoding.UTF8.GetString(responseArray, 0, responseArray.Length));

				return (true);
			}
			catch (Exception ex)
			{
				// The exception is printed, and false is returned instead of throwing.
				Console.WriteLine(ex.ToString());
				return(false);
			} // try ... catch
		}

		// Datei löschen
		public bool bDelFile(string SFile)
		{
			try
			{
				// Any error on delete becomes false.
				File.Delete(SFile);
				return(true);
			}
			catch
			{
				return(false);
			} // try ... catch
		}

	}

}
