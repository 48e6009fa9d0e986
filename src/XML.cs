/*
 * An XmlDocument tied to one file under Application.persistentDataPath and kept on disk as
 * encrypted text. SaveEncrypt takes InnerXml, encrypts it with Triple DES keyed by the MD5 hash of
 * Password, Base64-encodes the result and overwrites the file. LoadDecrypt reverses those steps
 * and replaces the document's content. With modeDebug true, both steps pass the text through
 * unchanged. The createElements overloads build nodes holding a value's ToString text.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class XML : XmlDocument {
	
	bool 	modeDebug	= false;	//when true, save encrypt is disabled - use to check the file. Release false.	
	string 	Password 	= "YOUR_PASSPHRASE";
	string 	rootPath 	= string.Empty;
	string 	path	 	= string.Empty;
	
	public XML( string aPath ){
		// A null resolver stops external DTDs and entities from being fetched while loading.
		XmlResolver	= null;
		rootPath 	= Application.persistentDataPath;
		
		// aPath is added after a "/", so a name with its own leading slash, as Config passes, ends
		// up with two.
		path		= rootPath + "/" + aPath;
		
		if( modeDebug ){
			Debug.LogError("Modo Debug LIGADO!");
		}
	}
	
	//salva tudo criptografado na
	public void SaveEncrypt(){
		string _Temp = InnerXml;
		_Temp = EncryptString( _Temp, Password );
		
		//Salva o arquivo criptografado no disco
		FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
		// The text is Base64, which is plain ASCII, so the UTF-8 byte count equals its length.
		// FileMode.Create has already truncated any older file.
		fs.Write( System.Text.Encoding.UTF8.GetBytes(_Temp), 0, System.Text.Encoding.UTF8.GetByteCount(_Temp));
		fs.Close();
	}
	//carrega esta classe XML com o arquivo de salve antes de criptografado
	public void LoadDecrypt(){		
		string _Temp = ReadFile();
		// Assigning InnerXml parses the text. A file that fails Base64 decoding, decryption or
		// parsing throws here, and Config.loadConfig catches that.
		InnerXml = DecryptString( _Temp, Password );
	}
	
	
	string ReadFile(){
		StreamReader File = new StreamReader(path);
		string _Temp = File.ReadToEnd();
		File.Close();
		return _Temp;
	}
	
	
	//encripta
    string EncryptString(string Message, string Passphrase)
    {		
		if( modeDebug ){
			return Message;
		}else{
	        UTF8Encoding UTF8Encoder = new UTF8Encoding();
	        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
	        // MD5 gives a 16-byte digest, which Triple DES accepts as a key, so one passphrase
	        // gives the same key in both directions.
	        byte[] TDESKey = HashProvider.ComputeHash(UTF8Encoder.GetBytes(Passphrase));
	     
	        TripleDESCryptoServiceProvider TDESProvider = new TripleDESCryptoServiceProvider();
	        TDESProvider.Key = TDESKey;
	        // ECB with PKCS7 padding needs no IV, so DecryptString only has to rebuild the same
	        // key.
	        TDESProvider.Mode = CipherMode.ECB;
	        TDESProvider.Padding = PaddingMode.PKCS7;
	        byte[] Buffer = UTF8Encoder.GetBytes(Message);
	        byte[] encryptedBuffer;
	        try
	        {
	            ICryptoTransform Encryptor = TDESProvider.CreateEncryptor();
	            encryptedBuffer = Encryptor.TransformFinalBlock( Buffer, 0, Buffer.Length);
	        }
	        finally
	        {
	            // Runs even when the transform throws, clearing both providers either way.
	            TDESProvider.Clear();
	            HashProvider.Clear();
	        }
	        // Base64 turns the binary cipher text into text that ReadFile can read back as a
	        // string.
	        return System.Convert.ToBase64String(encryptedBuffer);
		}
    }
		
	//decripta
	string DecryptString(string Message, string Passphrase){
		if( modeDebug ){
			return Message;
			
		}else{
	        byte[] Buffer;
	        UTF8Encoding UTF8Encoder = new UTF8Encoding();
	        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
	        byte[] TDESKey = HashProvider.ComputeHash(UTF8Encoder.GetBytes(Passphrase));
	        
	        TripleDESCryptoServiceProvider TDESProvider = new TripleDESCryptoServiceProvider();
	        TDESProvider.Key = TDESKey;
	        TDESProvider.Mode = CipherMode.ECB;
	        TDESProvider.Padding = PaddingMode.PKCS7;
	        // Reverses the Base64 step of EncryptString; text that is not Base64 throws
	        // FormatException before any decryption.
	        byte[] DataToDecrypt = System.Convert.FromBase64String(Message);
	        try
	        {
	            ICryptoTransform Decryptor = TDESProvider.CreateDecryptor();
	            Buffer = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
	        }
	        finally
	        {
	            TDESProvider.Clear();
	            HashProvider.Clear();
	        }
	        return UTF8Encoder.GetString(Buffer);
		}
    }
	
	public XmlNode createElements( string aName, string aValue ){
		XmlNode node = CreateElement( aName );
		
		node.InnerText = aValue;
		
		return node;
	}
	
	/// <summary>
	/// float.ToString follows the current culture, so the reader must parse with that same culture.
	/// </summary>
	public XmlNode createElements( string aName, float aValue ){
		XmlNode node = CreateElement( aName );
		
		node.InnerText = aValue.ToString();
		
		return node;
	}
	
	public XmlNode createElements( string aName, int aValue ){
		XmlNode node = CreateElement( aName );
		
		node.InnerText = aValue.ToString();
		
		return node;
	}
	
	public XmlNode createElements( string aName, byte aValue ){
		XmlNode node = CreateElement( aName );
		
		node.InnerText = aValue.ToString();
		
		return node;
	}
	
	/// <summary>
	/// Writes "True" or "False", the same text bool.Parse reads back.
	/// </summary>
	public XmlNode createElements( string aName, bool aValue ){
		XmlNode node = CreateElement( aName );
		
		node.InnerText = aValue.ToString();
		
		return node;
	}
	
	/// <summary>
	/// These helpers resolve a name against the same folder the constructor uses, without creating
	/// a document.
	/// </summary>
	public static bool fileExists( string aPath ){
		return System.IO.File.Exists( Application.persistentDataPath + "/" + aPath );
	}
	
	public static void fileDelete( string aPath ){
		System.IO.File.Delete( Application.persistentDataPath + "/" + aPath );
	}
	
	public static string root(){
		return Application.persistentDataPath;
	}
}
