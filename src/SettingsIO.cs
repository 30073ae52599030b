/*
 * Loads the application's settings.xml into the MainForm's display, equalizer and MSN properties,
 * and writes those properties back in the same format. SaveSettings writes colors as signed ARGB
 * integers, booleans as "True"/"False" and numbers with the current culture, which ReadSettings
 * parses back. Reading matches child elements of each settings element by name, so their order
 * does not matter and unknown elements are ignored. Per-setting catches give the font, MSN and
 * equalizer flags defaults, while any other failure silently stops reading and leaves later
 * settings at their current values.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Xml;
using System.IO;
using System.Drawing;

namespace Webradio2
{
    class SettingsIO
    {
        private readonly string settingsFile =
            Application.StartupPath + "\\config\\settings.xml";

        public void ReadSettings(MainForm frm)
        {
            // A missing file leaves every MainForm setting untouched.
            if (File.Exists(settingsFile))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.Load(settingsFile);
                    XmlNodeList settingsNodes = xmlDoc.GetElementsByTagName("settings");
                    foreach (XmlNode node in settingsNodes)
                    {
                        foreach (XmlNode nodel in node)
                        {
                            if (nodel.Name.Equals("Screen_Settings"))
                            {
                                try
                                {
                                    frm.ScreenFont = new Font(
                                        nodel.Attributes.GetNamedItem("font_name").Value,
                                        float.Parse(nodel.Attributes.GetNamedItem("font_size").Value));
                                    // When the requested family is not installed, the Font
                                    // constructor substitutes another one, so a name mismatch
                                    // means the saved font is unavailable and the default is used.
                                    if (!frm.ScreenFont.Name.Equals(
                                        nodel.Attributes.GetNamedItem("font_name").Value))
                                    {
                                        frm.ScreenFont = frm.GetDefaultFont;
                                    }
                                }
                                catch
                                {
                                    frm.ScreenFont = frm.GetDefaultFont;
                                }
                                // These parses have no local catch: a missing or bad color
                                // attribute skips the rest of the file through the outer catch.
                                frm.ScreenFontColor = Color.FromArgb(
                                    int.Parse(nodel.Attributes.GetNamedItem("font_color").Value));
                                frm.ScreenColor = Color.FromArgb(
                                    int.Parse(nodel.Attributes.GetNamedItem("screen_color").Value));
                                frm.SpectrumColor1 = Color.FromArgb(
                                    int.Parse(nodel.Attributes.GetNamedItem("spectrum_color1").Value));
                                frm.SpectrumColor2 = Color.FromArgb(
                                    int.Parse(nodel.Attributes.GetNamedItem("spectrum_color2").Value));
                            }
                            if (nodel.Name.Equals("MSN"))
                            {
                                try
                                {
                                    frm.MSNMenuItem = bool.Parse(
                                        nodel.Attributes.GetNamedItem("checked").Value);
                                }
                                catch
                                {
                                    frm.MSNMenuItem = false;
                                }
                            }
                            if (nodel.Name.Equals("Equalizer"))
                            {
                                try
                                {
                                    frm.EQOn = bool.Parse(
                                        nodel.Attributes.GetNamedItem("on").Value);
                                }
                                catch
                                {
                                    frm.EQOn = false;
                                }
                                // The values text is stored as it stands; its format is left to
                                // MainForm.
                                frm.EQvalues = nodel.Attributes.GetNamedItem("values").Value;
                                float val;
                                // An unparsable preamp leaves val at 0, so the gain becomes 0; a
                                // missing preamp attribute throws instead and ends reading.
                                float.TryParse(nodel.Attributes.GetNamedItem("preamp").Value, out val);
                                frm.EQGain = val;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        public void SaveSettings(MainForm frm)
        {
            // The file is overwritten with no catch, so a write error reaches the caller; the
            // config folder must already exist.
            XmlTextWriter writer =
                new XmlTextWriter(settingsFile, Encoding.Default);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("settings");

            writer.WriteStartElement("Equalizer");
            writer.WriteAttributeString("on", frm.EQOn.ToString());
            // EQGain.ToString uses the current culture, matching the culture-dependent parse in
            // ReadSettings on the same machine.
            writer.WriteAttributeString("preamp", frm.EQGain.ToString());
            writer.WriteAttributeString("values", frm.EQvalues);
            writer.WriteEndElement();

            writer.WriteStartElement("MSN");
            writer.WriteAttributeString("checked", frm.MSNMenuItem.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Screen_Settings");
            // ToArgb gives a signed int, e.g. opaque white is -1, which Color.FromArgb(int) turns
            // back into the same color.
            writer.WriteAttributeString("screen_color", frm.ScreenColor.ToArgb().ToString());
            writer.WriteAttributeString("font_name", frm.ScreenFont.Name);
            writer.WriteAttributeString("font_size", frm.ScreenFont.Size.ToString());
            writer.WriteAttributeString("font_color", frm.ScreenFontColor.ToArgb().ToString());
            writer.WriteAttributeString("spectrum_color1", frm.SpectrumColor1.ToArgb().ToString());
            writer.WriteAttributeString("spectrum_color2", frm.SpectrumColor2.ToArgb().ToString());
            writer.WriteEndElement();

            writer.WriteEndDocument();
            writer.Close();
        }
    }
}
