using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Webradio2.Fonts;

namespace Webradio2
{
	/// <summary>
	/// Settings → Proxy. The setting is kept in config/proxy.xml as a "proxy" element holding
	/// use_proxy, server and port.
	/// </summary>
	public partial class FormProxy : Form
	{
		private static readonly string proxyConfigPath = Application.StartupPath + "\\config\\proxy.xml";
		private readonly RadioFont radioFont = new RadioFont();

		public FormProxy()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the proxy as BASS takes it for BASS_CONFIG_NET_PROXY, "server:port", or null
		/// when the proxy is off, has no server, or the file is missing.
		/// </summary>
		public static string ReadProxy()
		{
			Dictionary<string, string> proxy = ReadProxyFile();
			bool useProxy;
			bool.TryParse(GetValue(proxy, "use_proxy"), out useProxy);
			string server = GetValue(proxy, "server");
			if (!useProxy || server.Length == 0)
				return null;
			return server + ":" + GetValue(proxy, "port");
		}

		/// <summary>
		/// Returns the text of each element under "proxy" by element name; empty when the file is
		/// missing. Elements no one asks for, such as user and password in older files, stay unused.
		/// </summary>
		private static Dictionary<string, string> ReadProxyFile()
		{
			Dictionary<string, string> proxy = new Dictionary<string, string>();
			if (File.Exists(proxyConfigPath))
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(proxyConfigPath);
				foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				{
					proxy[node.Name.ToLower()] = node.InnerText;
				}
			}
			return proxy;
		}

		private static string GetValue(Dictionary<string, string> proxy, string name)
		{
			string value;
			if (proxy.TryGetValue(name, out value))
				return value;
			return String.Empty;
		}

		private void FormProxy_Load(object sender, EventArgs e)
		{
			this.Font = radioFont.GetMemFont(7);
			Dictionary<string, string> proxy = ReadProxyFile();
			bool useProxy;
			bool.TryParse(GetValue(proxy, "use_proxy"), out useProxy);
			cbUseProxy.Checked = useProxy;
			txtServer.Text = GetValue(proxy, "server");
			txtPort.Text = GetValue(proxy, "port");
		}

		private void buttOk_Click(object sender, EventArgs e)
		{
			// With a null encoding, XmlTextWriter writes UTF-8.
			XmlTextWriter writer = new XmlTextWriter(proxyConfigPath, null);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("proxy");
			writer.WriteElementString("use_proxy", cbUseProxy.Checked.ToString());
			writer.WriteElementString("server", txtServer.Text);
			writer.WriteElementString("port", txtPort.Text);
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
			// buttOk has DialogResult.OK, so the dialog closes after this handler.
		}
	}
}
