/*
 * Lazy singleton that builds an MD5 hex digest of a string joined with a fixed suffix and the
 * stored device identifier. It also compares two such strings and quits the application on a
 * mismatch.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class HackMgr {
	
	private static HackMgr instance;
	private static string otaku = "BadmintonEveryday";
	
	private HackMgr(){
		
	}
	
	
	public static HackMgr getInstance(){
		if(instance == null){
			instance = new HackMgr();
		}

		return instance;
	}
	
	
	public string getHackString(string baseStr){
		
		return getMD5(baseStr + otaku + GameController.getInstance().getMacAddress());
	}
	
	/// <summary>
	/// On a mismatch it logs an error and requests Application.Quit before returning false.
	/// </summary>
	public bool checkHackString(string baseStr, string md5Str){
		if(baseStr == md5Str){
			return true;
		}
		else{
		Debug.LogError("data changed");
		Application.Quit();
			
		return false;
		}
	}

	private string getMD5(string myString){  
	
	  using MD5 md5 = new MD5CryptoServiceProvider();  
	  // Encoding.Unicode gives UTF-16 bytes. Each hash byte is appended with the "x" format, so a
	  // byte below 16 adds a single digit; stored strings must be built the same way.
	  byte[] byteArray = System.Text.Encoding.Unicode.GetBytes(myString);  
	  byte[] md5Array = md5.ComputeHash(byteArray);  
	  string md5String = null;  
	  for(int i = 0; i < md5Array.Length; i++)  
	  {  
	   md5String += md5Array[i].ToString("x");  
	  }  
	  return md5String;  
  
	}  
}
