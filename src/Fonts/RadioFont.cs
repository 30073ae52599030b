namespace Webradio2.Fonts {
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Runtime.InteropServices;
	
	class RadioFont {
		readonly PrivateFontCollection pfc = new PrivateFontCollection();
		
		/// <summary>
		/// Reads the embedded font into a byte array and adds it to the collection from unmanaged
		/// memory, which stays in place for the life of the collection.
		/// </summary>
		void LoadFont() {
			Stream inp = this.GetType().Assembly.GetManifestResourceStream("Webradio2.Fonts.Anonymous.ttf");
			byte[] inpbuf = new byte[inp.Length];
			inp.Read(inpbuf, 0, (int)inp.Length);
			inp.Close();
			IntPtr pFontData = Marshal.AllocCoTaskMem(inpbuf.Length);
			Marshal.Copy(inpbuf, 0, pFontData, inpbuf.Length);
			//loads the font from buffer stream
			pfc.AddMemoryFont(pFontData, inpbuf.Length);
		}

		public Font GetMemFont(int size, FontStyle style) {
			// The font loads on first use, and every later call reuses the first family.
			if(pfc.Families.Length < 1)
				LoadFont();
			return NewFont(size, style);
		}
		
		public Font GetMemFont(int size) {
			if(pfc.Families.Length < 1)
				LoadFont();
			return NewFont(size, FontStyle.Regular);
		}

		/// <summary>
		/// Mono's GDI+ (libgdiplus) cannot measure a font of a private collection and throws
		/// FontFamilyNotFound; there the font is taken by its family name, which fontconfig finds
		/// when the start command points FONTCONFIG_FILE at the project's fonts.conf.
		/// </summary>
		Font NewFont(int size, FontStyle style) {
			Font font = new Font(pfc.Families[0], size, style);
			try {
				font.GetHeight();
				return font;
			} catch(ArgumentException) {
				return new Font(pfc.Families[0].Name, size, style);
			}
		}
	}
}
