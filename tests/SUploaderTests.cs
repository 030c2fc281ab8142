using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DraviRa
{
	// Läuft gegen den Stand-in-Server: stubs/serve dotnet test tests
	public class SUploaderTests
	{
		const string URL = "http://127.0.0.1:8099/";
		static readonly string User = Environment.GetEnvironmentVariable("UPLOAD_USER");
		static readonly string Passwort = Environment.GetEnvironmentVariable("UPLOAD_PASSWORT");

		static string Folder(params string[] names)
		{
			// The GUID name keeps runs apart. Each file holds its name plus this path, e.g.
			// "4711.pdf" in /tmp/x holds "4711.pdf/tmp/x", so a received copy shows it came from
			// this run.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			foreach(string name in names)
			{
				File.WriteAllText(Path.Combine(dir, name), name + dir);
			}
			return(dir);
		}

		[Fact]
		public void MainSendsNumberedFilesAndDeletesThem()
		{
			string dir = Folder("4711.pdf", "4712-ocr.pdf", "4713.bat", "notes.txt");

			Assert.Equal(0, Program.Main(new[] { URL, User, Passwort, dir }));

			string uploads = Environment.GetEnvironmentVariable("UPLOAD_DIR");
			foreach(string name in new[] { "4711.pdf", "4712-ocr.pdf" })
			{
				Assert.Equal(name + dir, File.ReadAllText(Path.Combine(uploads, name)));
			}
			// Only the two unselected files may remain; sorting by ordinal makes the check
			// independent of directory order.
			Assert.Equal(new[] { "4713.bat", "notes.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
		}

		[Theory]
		[InlineData("falsch")]
		[InlineData("")]
		public void LoginRefused(string passwort)
		{
			Assert.Equal("", new SUploader().GetSession(URL, User, passwort));
		}

		[Fact]
		public void FilterTakesOnlyNumberedScans()
		{
			// 123.pdf, other extensions and the letter prefix are all expected to be rejected.
			string dir = Folder("123.pdf", "1234.pdf", "1234-ocr.pdf", "1234.php", "1234.bat", "1234.exe", "1234.pif", "1234.cmd", "a1234.pdf");

			var names = new SUploader().getUploadFiles(dir).Cast<string>().Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal);

			Assert.Equal(new[] { "1234-ocr.pdf", "1234.pdf" }, names);
		}

		[Fact]
		public void FailedUploadReturnsFalseAndKeepsFile()
		{
			string file = Path.Combine(Folder("4711.pdf"), "4711.pdf");

			// An invalid session id must make the upload fail without deleting the file.
			Assert.False(new SUploader().bUploadFile(file, URL + "module/allgemein/upload.php?SESSIONID=keine"));
			Assert.True(File.Exists(file));
		}
	}
}
