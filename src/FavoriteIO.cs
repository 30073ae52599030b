using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Webradio2
{
	/// <summary>
	/// Reads and writes config/favorites.xml: a "favorites" element holding one "favorite"
	/// element with "name" and "url" per entry, in menu order.
	/// </summary>
	public static class FavoriteIO
	{
		private static readonly string favoritesPath = Application.StartupPath + "\\config\\favorites.xml";

		/// <summary>
		/// Returns the favorites in file order, or an empty array when the file is missing.
		/// </summary>
		public static Favorite[] ReadFavorites()
		{
			List<Favorite> favorites = new List<Favorite>();
			if (File.Exists(favoritesPath))
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(favoritesPath);
				foreach (XmlNode favoriteNode in doc.GetElementsByTagName("favorite"))
				{
					Favorite favorite = new Favorite();
					foreach (XmlNode favoriteProp in favoriteNode.ChildNodes)
					{
						switch (favoriteProp.Name.ToLower())
						{
							case "name":
								favorite.Name = favoriteProp.InnerText;
								break;
							case "url":
								favorite.Url = favoriteProp.InnerText;
								break;
						}
					}
					favorites.Add(favorite);
				}
			}
			return favorites.ToArray();
		}

		public static void AddFavorite(Favorite favorite)
		{
			List<Favorite> favorites = new List<Favorite>(ReadFavorites());
			favorites.Add(favorite);
			SaveFavorites(favorites.ToArray());
		}

		/// <summary>
		/// Rewrites the whole file with the given favorites in this order.
		/// </summary>
		public static void SaveFavorites(Favorite[] favorites)
		{
			// With a null encoding, XmlTextWriter writes UTF-8.
			XmlTextWriter writer = new XmlTextWriter(favoritesPath, null);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("favorites");
			foreach (Favorite favorite in favorites)
			{
				writer.WriteStartElement("favorite");
				writer.WriteElementString("name", favorite.Name);
				writer.WriteElementString("url", favorite.Url);
				writer.WriteEndElement();
			}
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
