// Stand-in for the CUPS print server (cupsd), which Mono's System.Drawing.Printing asks, through libcups, for the
// printers, their PPD files and print jobs; without one, Mono knows no printer and refuses print previews and printing.
// It serves one PostScript printer that prints to files: each job's document is written to the folder given.
//   mono out/CupsServer.exe 6310 /tmp/printed [PrinterName] &
//   CUPS_SERVER=localhost:6310 mono program.exe
// It answers the IPP operations libcups sends (CUPS-Get-Default, CUPS-Get-Printers, Get-Printer-Attributes, Print-Job,
// Create-Job, Send-Document) and the PPD request (GET /printers/<name>.ppd).
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

namespace CupsServer
{
	public static class Program
	{
		private static string printerName = "File";
		private static string folder;
		private static string uriPrefix;
		private static int jobCount;

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: CupsServer.exe <port> <folder for the printed documents> [printer name]");
				return 1;
			}
			folder = args[1];
			if (args.Length > 2)
				printerName = args[2];
			Directory.CreateDirectory(folder);
			// libcups names a server on this machine "localhost" in its requests
			uriPrefix = "ipp://localhost:" + args[0];
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("listening on port " + args[0]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Serve(context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
				}
				context.Response.Close();
			}
		}

		private static void Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			Console.WriteLine(context.Request.HttpMethod + " " + path);
			if (context.Request.HttpMethod == "GET")
			{
				if (path == "/printers/" + printerName + ".ppd")
					Send(context, "application/vnd.cups-ppd", Encoding.ASCII.GetBytes(Ppd()));
				else
					context.Response.StatusCode = 404;
				return;
			}
			BinaryReader reader = new BinaryReader(context.Request.InputStream);
			IppMessage request = IppMessage.Read(reader);
			Console.WriteLine("  operation 0x" + request.Code.ToString("x4"));
			IppMessage response = new IppMessage(request.Version, 0, request.RequestId);
			response.BeginGroup(1);
			response.Add(0x47, "attributes-charset", "utf-8");
			response.Add(0x48, "attributes-natural-language", "en");
			switch (request.Code)
			{
				case 0x4001:	// CUPS-Get-Default
				case 0x4002:	// CUPS-Get-Printers
				case 0x000B:	// Get-Printer-Attributes
					AddPrinter(response);
					break;
				case 0x0002:	// Print-Job
				case 0x0005:	// Create-Job
				case 0x0006:	// Send-Document
					int job = (request.Code == 0x0006 ? request.GetInteger("job-id") : ++jobCount);
					if (request.Code != 0x0005)
					{
						string file = Path.Combine(folder, "job-" + job + ".ps");
						using (FileStream output = File.Create(file))
							reader.BaseStream.CopyTo(output);
						Console.WriteLine("  printed " + file);
					}
					response.BeginGroup(2);
					response.Add(0x21, "job-id", job);
					response.Add(0x45, "job-uri", uriPrefix + "/jobs/" + job);
					response.Add(0x23, "job-state", request.Code == 0x0005 ? 3 : 9);
					break;
				default:
					response.Code = 0x0501;	// server-error-operation-not-supported
					break;
			}
			MemoryStream bytes = new MemoryStream();
			response.Write(new BinaryWriter(bytes));
			Send(context, "application/ipp", bytes.ToArray());
		}

		private static void AddPrinter(IppMessage response)
		{
			response.BeginGroup(4);
			response.Add(0x42, "printer-name", printerName);
			response.Add(0x45, "printer-uri-supported", uriPrefix + "/printers/" + printerName);
			response.Add(0x45, "device-uri", "file://" + Path.GetFullPath(folder));
			response.Add(0x23, "printer-type", 0x4 | 0x8 | 0x10);	// black and white and colour, duplex: a local printer
			response.Add(0x23, "printer-state", 3);	// idle
			response.Add(0x22, "printer-is-accepting-jobs", 1);
			response.Add(0x41, "printer-info", printerName);
			response.Add(0x41, "printer-location", Path.GetFullPath(folder));
			response.Add(0x41, "printer-make-and-model", "PostScript file printer");
			response.Add(0x49, "document-format-supported", "application/postscript");
		}

		private static void Send(HttpListenerContext context, string type, byte[] body)
		{
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
		}

		/// <summary>The printer's PPD: a PostScript printer with Letter and A4 pages at 300 dpi.</summary>
		private static string Ppd()
		{
			return "*PPD-Adobe: \"4.3\"\n*FormatVersion: \"4.3\"\n*FileVersion: \"1.0\"\n*LanguageVersion: English\n"
				+ "*LanguageEncoding: ISOLatin1\n*PCFileName: \"FILE.PPD\"\n*Manufacturer: \"Generic\"\n*Product: \"(File)\"\n"
				+ "*ModelName: \"PostScript file printer\"\n*ShortNickName: \"PostScript file printer\"\n*NickName: \"PostScript file printer\"\n"
				+ "*PSVersion: \"(3010.000) 0\"\n*LanguageLevel: \"3\"\n*ColorDevice: True\n*DefaultColorSpace: RGB\n"
				+ "*OpenUI *PageSize/Page Size: PickOne\n*OrderDependency: 10 AnySetup *PageSize\n*DefaultPageSize: Letter\n"
				+ "*PageSize Letter/US Letter: \"<</PageSize[612 792]>>setpagedevice\"\n*PageSize A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n"
				+ "*CloseUI: *PageSize\n*OpenUI *PageRegion: PickOne\n*OrderDependency: 10 AnySetup *PageRegion\n*DefaultPageRegion: Letter\n"
				+ "*PageRegion Letter/US Letter: \"<</PageSize[612 792]>>setpagedevice\"\n*PageRegion A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n"
				+ "*CloseUI: *PageRegion\n*DefaultImageableArea: Letter\n*ImageableArea Letter/US Letter: \"0 0 612 792\"\n"
				+ "*ImageableArea A4/A4: \"0 0 595 842\"\n*DefaultPaperDimension: Letter\n*PaperDimension Letter/US Letter: \"612 792\"\n"
				+ "*PaperDimension A4/A4: \"595 842\"\n*OpenUI *Resolution/Resolution: PickOne\n*OrderDependency: 20 AnySetup *Resolution\n"
				+ "*DefaultResolution: 300dpi\n*Resolution 300dpi/300 DPI: \"<</HWResolution[300 300]>>setpagedevice\"\n*CloseUI: *Resolution\n";
		}
	}

	/// <summary>An IPP message (RFC 8010): version, operation or status code, request id, attribute groups.</summary>
	internal class IppMessage
	{
		public short Version;
		public short Code;
		public int RequestId;
		private ArrayList attributes = new ArrayList();	// entries: group tag (byte), or object[] { value tag, name, value }

		public IppMessage(short version, short code, int requestId)
		{
			this.Version = version;
			this.Code = code;
			this.RequestId = requestId;
		}

		public void BeginGroup(byte tag)
		{
			attributes.Add(tag);
		}

		public void Add(byte valueTag, string name, object value)
		{
			attributes.Add(new object[] { valueTag, name, value });
		}

		public int GetInteger(string name)
		{
			foreach (object entry in attributes)
			{
				object[] attribute = entry as object[];
				if ((attribute != null) && ((string)attribute[1] == name))
					return ReadInt((byte[])attribute[2], 0);
			}
			return 0;
		}

		public static IppMessage Read(BinaryReader reader)
		{
			IppMessage message = new IppMessage(ReadShort(reader), ReadShort(reader), ReadInt(reader.ReadBytes(4), 0));
			string name = null;
			while (true)
			{
				byte tag = reader.ReadByte();
				if (tag == 0x03)
					return message;
				if (tag < 0x10)
				{
					message.BeginGroup(tag);
					continue;
				}
				int nameLength = ReadShort(reader);
				if (nameLength > 0)
					name = Encoding.UTF8.GetString(reader.ReadBytes(nameLength));
				message.Add(tag, name, reader.ReadBytes(ReadShort(reader)));
			}
		}

		public void Write(BinaryWriter writer)
		{
			WriteShort(writer, Version);
			WriteShort(writer, Code);
			WriteShort(writer, (short)(RequestId >> 16));
			WriteShort(writer, (short)RequestId);
			foreach (object entry in attributes)
			{
				if (entry is byte)
				{
					writer.Write((byte)entry);
					continue;
				}
				object[] attribute = (object[])entry;
				byte[] name = Encoding.UTF8.GetBytes((string)attribute[1]);
				byte[] value;
				if (attribute[2] is int)
				{
					int number = (int)attribute[2];
					value = ((byte)attribute[0] == 0x22) ? new byte[] { (byte)number } : new byte[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number };
				}
				else
					value = Encoding.UTF8.GetBytes((string)attribute[2]);
				writer.Write((byte)attribute[0]);
				WriteShort(writer, (short)name.Length);
				writer.Write(name);
				WriteShort(writer, (short)value.Length);
				writer.Write(value);
			}
			writer.Write((byte)0x03);
		}

		private static short ReadShort(BinaryReader reader)
		{
			return (short)((reader.ReadByte() << 8) | reader.ReadByte());
		}

		private static int ReadInt(byte[] bytes, int index)
		{
			return (bytes[index] << 24) | (bytes[index + 1] << 16) | (bytes[index + 2] << 8) | bytes[index + 3];
		}

		private static void WriteShort(BinaryWriter writer, short value)
		{
			writer.Write((byte)(value >> 8));
			writer.Write((byte)value);
		}
	}
}
