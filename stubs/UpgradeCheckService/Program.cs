// Stand-in for the vendor's Product Upgrade Web Service (SOAP, namespace http://quaneniasoftware.com/products/dotnet/),
// whose address is lost. It answers GetLatestVersionInfo(productGroupKey) for the products and versions it is started with:
//   mono out/UpgradeCheckService.exe http://127.0.0.1:8731/ SharedNet11=4.1.0[@2024-05-01] [Product=Version[@Date] ...]
// The proxy QuaneniaSoftware.WebServices.UpgradeCheck finds it through the appSettings key
// "QuaneniaSoftware.WebServices.UpgradeCheck" of the program that uses it. A product it was not given gets no Version.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace UpgradeCheckService
{
	public static class Program
	{
		private const string ServiceNamespace = "http://quaneniasoftware.com/products/dotnet/";

		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: UpgradeCheckService.exe <url prefix> <product>=<version>[@<yyyy-MM-dd>] ...");
				return 1;
			}
			Hashtable versions = new Hashtable();
			for (int i = 1; i < args.Length; i++)
			{
				string[] pair = args[i].Split('=');
				versions[pair[0]] = pair[1];
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(args[0]);
			listener.Start();
			Console.WriteLine("listening on " + args[0]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string product = null;
				try
				{
					XmlDocument request = new XmlDocument();
					request.Load(context.Request.InputStream);
					XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
					names.AddNamespace("q", ServiceNamespace);
					XmlNode key = request.SelectSingleNode("//q:GetLatestVersionInfo/q:productGroupKey", names);
					product = (key == null ? null : key.InnerText);
				}
				catch (XmlException)
				{
				}
				Console.WriteLine("GetLatestVersionInfo " + product);
				byte[] answer = Encoding.UTF8.GetBytes(Answer(product, product == null ? null : (string)versions[product]));
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.ContentLength64 = answer.Length;
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}

		/// <summary>The SOAP response: the Product asked for, holding its latest Version (Value, Date) when the service was given one.</summary>
		private static string Answer(string product, string version)
		{
			StringWriter text = new StringWriter();
			XmlTextWriter xml = new XmlTextWriter(text);
			xml.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
			xml.WriteStartElement("soap", "Body", null);
			xml.WriteStartElement("GetLatestVersionInfoResponse", ServiceNamespace);
			xml.WriteStartElement("GetLatestVersionInfoResult", ServiceNamespace);
			xml.WriteStartElement("Products", "");
			xml.WriteStartElement("Product", "");
			xml.WriteAttributeString("Key", product);
			if (version != null)
			{
				string[] valueAndDate = version.Split('@');
				xml.WriteStartElement("Version", "");
				xml.WriteElementString("Value", "", valueAndDate[0]);
				xml.WriteElementString("Date", "", valueAndDate.Length > 1 ? valueAndDate[1] : DateTime.Today.ToString("yyyy-MM-dd"));
				xml.WriteEndElement();
			}
			// Close Product, Products, the result, the response, Body and Envelope
			for (int depth = 0; depth < 6; depth++)
				xml.WriteEndElement();
			return text.ToString();
		}
	}
}
