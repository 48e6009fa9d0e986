/*
 * Holds the game settings in static fields and persists them in config.bin under
 * Application.persistentDataPath, written through XML.SaveEncrypt. loadConfig creates the file
 * from the current values when it is missing, and recreates it when it cannot be read or
 * decrypted. The toggle methods change a value and the get methods turn it into menu text. Only
 * TurnOffOnSound can save at once; any other change lasts only after SaveConfig runs.
 */
using UnityEngine;
using System.Xml;

public static class Config {
	
	/// <summary>
	/// The int values are what the file stores under "control" and what loadConfig casts back.
	/// </summary>
	public enum TypeControl{ tc_One_finger = 0, tc_Two_finger = 1 };
	
	public static TypeControl typeControl	= TypeControl.tc_One_finger;
	
	public static bool configLoaded			= false;
	
	/// <summary>
	/// A value of 1 reads as ON; getSound and getVibrate show anything else as OFF.
	/// </summary>
	public static int sound					= 1;	
	public static int difficulty			= 0;	

	public static bool showEffectSpin		= true;

	public static int vibrate				= 1;
	
	//salva o arquivo de vonfiguração
	public static void SaveConfig(){
		XML config	= new XML("/config.bin");

		XmlNode root 	= config.CreateElement( "config" );
		XmlNode node 	= config.CreateElement( "sound" );
		
		// The order of the elements does not matter, because loadConfig looks them up by name.
		node.InnerText = sound.ToString();			root.AppendChild(node);
		node 			= config.CreateElement( "vibrate" );
		node.InnerText = vibrate.ToString();		root.AppendChild(node);
		node 			= config.CreateElement( "control" );
		node.InnerText = ((int)typeControl).ToString();	
		root.AppendChild(node);
		node 			= config.CreateElement( "showSpin" );
		// bool.ToString gives "True" or "False", which bool.Parse in loadConfig accepts.
		node.InnerText = showEffectSpin.ToString();		
		root.AppendChild(node);
		node 			= config.CreateElement( "difficulty" );
		node.InnerText = difficulty.ToString();		
		root.AppendChild(node);
		
		config.AppendChild(root);
		config.SaveEncrypt();
	}
	
	//carrega o arquivo de configuração
	public static void loadConfig(){
		// Set first, so the flag is true even when this call only writes defaults.
		configLoaded			= true;
		
		if( !configExists() ){
			SaveConfig();
			return;
		}
		
		XML config	= new XML("/config.bin");
		
		try{
			config.LoadDecrypt();
		}catch( System.Exception ){
			// Any failure while reading or decrypting, such as a corrupt file, discards the file
			// and replaces it with the current in-memory values.
			System.IO.File.Delete(Application.persistentDataPath + "/config.bin");
			SaveConfig();
			return;
		}

		XmlNodeList nodes = config.SelectNodes("/config");

		foreach (XmlNode  node in nodes)
		{	
			// sound, vibrate, control and showSpin must be present, since a missing one makes
			// node[...] null. difficulty is optional, and a file without it keeps the current
			// value.
			sound				= int.Parse(node["sound"].InnerText);
			vibrate				= int.Parse(node["vibrate"].InnerText);
			typeControl			= (TypeControl)int.Parse(node["control"].InnerText);
			showEffectSpin		= bool.Parse(node["showSpin"].InnerText);
			
			if( node["difficulty"] != null ){
				difficulty			= int.Parse(node["difficulty"].InnerText);	
			}
		}
	}
	
	//retorna se existe config
	public static bool configExists(){
		return System.IO.File.Exists( Application.persistentDataPath + "/config.bin" );
	}
	
	//trocar entre sound on e off
	public static void TurnOffOnSound( bool aSafe ){
		if( sound == 0 )
			sound = 1; 	//on
		else
			sound = 0; 	//off
		
		if( aSafe )
			SaveConfig();//salva o arquivo
	}
	
	//pegar o texto para o sound
	public static string getSound(){
		if( sound == 1 )
			return "ON";
		else
			return "OFF";
	}
	
	//change control
	public static TypeControl changeControl(){
		if( typeControl == TypeControl.tc_One_finger )
			typeControl = TypeControl.tc_Two_finger;
		else
			typeControl = TypeControl.tc_One_finger;
		
		return typeControl;
	}
	
	public static string getControlText(){
		if( typeControl == TypeControl.tc_One_finger )
			return "One Finger";
		else
			return "Two Fingers";
	}
	
	public static void setShowEffectSpin( bool aValue ){
		showEffectSpin = aValue;
	}
	
	public static string getShowEffectSpin(){
		if( showEffectSpin )
			return "YES";
		else
			return "NO";
	}
	
	public static string getVibrate(){
		if( vibrate == 1 )
			return "ON";
		else
			return "OFF";
	}
	
	public static void TurnOffOnVibrate(){
		if( vibrate == 0 )
			vibrate = 1;
		else
			vibrate = 0;
	}
	
}
