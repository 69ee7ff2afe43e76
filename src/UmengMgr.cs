/*
 * Lazy singleton wrapping Umeng analytics. The constructor starts a session with an app key and
 * channel id and requests the online config. Each method forwards directly to Umeng.GA or
 * Umeng.Analytics.
 */
using UnityEngine;

public class UmengMgr {
	
	/// <summary>
	/// Every payment reported through Pay uses this source.
	/// </summary>
	Umeng.GA.PaySource paySource = Umeng.GA.PaySource.AppStore;
	
	UmengMgr(){
		
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY","common_test");
		Umeng.Analytics.UpdateOnlineConfig();
	}
	
	private static UmengMgr instance = null;
	public static UmengMgr getInstance(){
		if(instance == null){
			instance = new UmengMgr();
		}
		
		return instance;
	}

	/// <summary>
	/// GameMgr passes, for example, Pay(6, "GlowItem", 1, 6): the cash paid, an item label, the
	/// quantity and the unit price.
	/// </summary>
	public void Pay(double cash, string item, int amount, double price) 
    {
		Umeng.GA.Pay(cash, paySource, item, amount, price); 
    }
	
    public void Buy(string item, int amount, double price)
    {
        Umeng.GA.Buy(item, amount, price);
    }
    
    public void Use(string item, int amount, double price)
    {
        Umeng.GA.Use(item, amount, price);
    }
    
    public void Bonus(double coin, Umeng.GA.BonusSource source)
    {
        Umeng.GA.Bonus(coin, source);
    }
    
    public void Bonus(string item, int amount, double price, Umeng.GA.BonusSource source)
    {
        Umeng.GA.Bonus(item, amount, price, source);
    }

    public void Event(string eventID)
    {
        Umeng.Analytics.Event(eventID);
    }
    
    public void Event(string eventID, string label)
    {
        Umeng.Analytics.Event(eventID, label);
    }

    public void StartLevel(string name)
    {
        Umeng.GA.StartLevel(name);
    }
    
    public void FinishLevel(string name)
    {
        Umeng.GA.FinishLevel(name);
    }
    
    public void FailLevel(string name)
    {
        Umeng.GA.FailLevel(name);
    }

	/// <summary>
	/// Reads a value from the online config requested in the constructor.
	/// </summary>
	public string GetConfigParamForKey(string key)
	{
		return Umeng.Analytics.GetConfigParamForKey(key);
	}
}
