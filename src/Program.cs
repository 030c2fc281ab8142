/*
 * Logs in once, then uploads each file selected from FOLDER under that session, deleting only
 * files that were sent; exits 2 on a wrong argument count, and 1 on a failed login or any failed
 * upload.
 */
using System;

namespace DraviRa
{
	static class Program
	{
		// Start: URL USER PASSWORT FOLDER
		public static int Main(string[] args)
		{
			if(args.Length != 4)
			{
				Console.WriteLine("Aufruf: SUploader URL USER PASSWORT FOLDER");
				return(2);
			}

			SUploader uploader = new SUploader();
			string session = uploader.GetSession(args[0], args[1], args[2]);
			if(session == "")
			{
				Console.WriteLine("Login fehlgeschlagen");
				return(1);
			}

			int result = 0;
			foreach(string file in uploader.getUploadFiles(args[3]))
			{
				// URL is joined by plain concatenation, so it needs a trailing slash.
				if(uploader.bUploadFile(file, args[0] + "module/allgemein/upload.php?SESSIONID=" + session))
				{
					uploader.bDelFile(file);
				}
				else
				{
					// The loop goes on, and the unsent file stays in the folder.
					result = 1;
				}
			}

			return(result);
		}
	}
}
