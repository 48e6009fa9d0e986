/*
 * Keeps trophy counts for first, second and third places, one set for amateur games and one for
 * world games, in static fields. The counts are stored through the XML helper in an encrypted
 * galery.bin file. addTrophy loads the stored counts, increments one and saves them back. When no
 * file exists, load calls reset, which zeroes every count and writes a new file.
 */
using UnityEngine;
using System.Xml;

public static class Galery {
	
	public struct Trophys
	{
		public int bronze;
		public int gold;
		public int silver;
	}
	
	public static Trophys amateurTrophys;
	public static Trophys worldTrophys;
	
	public enum TypeTrophy
	{
		tt_bronze,
		tt_gold,
		tt_silver
	}
	
	public static void reset()
	{
		amateurTrophys.bronze = 0;
		amateurTrophys.gold = 0;
		amateurTrophys.silver = 0;
		
		worldTrophys.bronze = 0;
		worldTrophys.gold = 0;
		worldTrophys.silver = 0;	
		save();
	}
	
	/// <summary>
	/// Positions other than 1 to 3, and game types other than amateur and world, change no count.
	/// The file is still loaded and written again.
	/// </summary>
	public static void addTrophy(int aPosition, Game.TypeGame aTypeGame)
	{
		load();
		if(aTypeGame == Game.TypeGame.tg_amateur)
		{
			if(aPosition == 1)
				amateurTrophys.gold++;
			else if(aPosition == 2)
				amateurTrophys.silver++;
			else if(aPosition == 3)
				amateurTrophys.bronze++;
			
		} else if(aTypeGame == Game.TypeGame.tg_world)
		{
			if(aPosition == 1)
				worldTrophys.gold++;
			else if(aPosition == 2)
				worldTrophys.silver++;
			else if(aPosition == 3)
				worldTrophys.bronze++;	
		}
		save();
	}
	
	public static void load()
	{
		if(!XML.fileExists("/galery.bin"))
		{
			reset();
			return;
		}
		
		XML xml = new XML("/galery.bin");
		xml.LoadDecrypt();
		
		// Each matching element overwrites the counts, so if there are several amateur elements,
		// the last one wins. A missing child element or non-numeric text makes the lookup or
		// int.Parse throw.
		XmlNodeList nodes = xml.SelectNodes("/galery/amateur");
		foreach (XmlNode node in nodes) {
			amateurTrophys.bronze = int.Parse(node["bronze"].InnerText);

			amateurTrophys.silver = int.Parse(node["silver"].InnerText);

			amateurTrophys.gold = int.Parse(node["gold"].InnerText);
		}
		
		nodes = xml.SelectNodes("/galery/world");
		foreach (XmlNode node in nodes) {
			worldTrophys.bronze = int.Parse(node["bronze"].InnerText);

			worldTrophys.silver = int.Parse(node["silver"].InnerText);

			worldTrophys.gold = int.Parse(node["gold"].InnerText);
		}		
	}
	
	public static void save()
	{
		// Builds a new document each time, writing the children in the order silver, bronze, gold.
		// load reads the children by name, so their order does not matter.
		XML xml = new XML("/galery.bin");
		XmlNode root = xml.CreateElement("galery");
		
		XmlNode amateur = xml.CreateElement("amateur");
		XmlNode world = xml.CreateElement("world");
		
		XmlNode node = xml.CreateElement("silver");
		node.InnerText = amateurTrophys.silver.ToString();
		amateur.AppendChild(node);
		
		node = xml.CreateElement("bronze");
		node.InnerText = amateurTrophys.bronze.ToString();
		amateur.AppendChild(node);

		node = xml.CreateElement("gold");
		node.InnerText = amateurTrophys.gold.ToString();
		amateur.AppendChild(node);

		root.AppendChild(amateur);

		node = xml.CreateElement("silver");
		node.InnerText = worldTrophys.silver.ToString();
		world.AppendChild(node);
		
		node = xml.CreateElement("bronze");
		node.InnerText = worldTrophys.bronze.ToString();
		world.AppendChild(node);

		node = xml.CreateElement("gold");
		node.InnerText = worldTrophys.gold.ToString();
		world.AppendChild(node);

		root.AppendChild(world);
		
		xml.AppendChild(root);
		
		xml.SaveEncrypt();
	}
}
