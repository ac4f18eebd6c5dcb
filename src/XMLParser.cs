using UnityEngine;
using System.IO;	//FileInfo
using System.Xml;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Single instance kept across scenes. Start tries the online XML first and falls back to the
/// bundled TextAsset on a network error.
/// </summary>
public class XMLParser : MonoBehaviour {

	//variables
	public GameObject models;
	public bool loadXML; //else fallback
	public TextAsset xmlDocument; //local xml
	private List<Dictionary<string,string>> xmlDictionary = new List<Dictionary<string,string>>();
	private Dictionary<string,string> storage;
	private static string description = string.Empty;
	private static XMLParser _instance;
	//instantiate this script
	public static XMLParser instance {
		get {
			if(_instance == null)
			{
				// Can run before Awake. It needs an XMLParser in the scene, since
				// DontDestroyOnLoad is called on the result.
				_instance = GameObject.FindObjectOfType<XMLParser>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	void Awake () {
	if(_instance == null) { //instantiate
			_instance = this;
			DontDestroyOnLoad(this);
		}
	else if(this != _instance) //if previously thrown
			Destroy(this.gameObject);
	}
	//=================For loading XML=================
	public void loadConfigOffline (XmlDocument xmlDoc) {
		// Each <landmark> element becomes one dictionary keyed by its children's "name"
		// attributes. Dictionary.Add throws if a name repeats within one landmark.
		XmlNodeList landmarkNodes = xmlDoc.GetElementsByTagName ("landmark"); //first child
		foreach (XmlNode landmark in landmarkNodes) {
			XmlNodeList children = landmark.ChildNodes; //second child
			storage = new Dictionary<string, string>();
			foreach (XmlNode child in children) {
			if(child.Name == "HelpLengthX") 
					xmlHelperSingle(child.Attributes["name"].Value,child);
			if(child.Name == "landmarkDetails"){ 
					xmlHelperMultiple(child.Attributes["name"].Value,child,"Desc");
					//add
					SettingsConfig.instance.LandmarkCount++;
					GUILocator.instance.landmarks.Add(child.FirstChild.InnerXml);
			}
			if(child.Name == "HelpContent") 
				xmlHelperMultiple(child.Attributes["name"].Value,child,"Desc");
			if(child.Name == "NPCContent")
				xmlHelperMultiple(child.Attributes["name"].Value,child,"Msg");
			if(child.Name == "OfficeContent")
				xmlHelperSingle(child.Attributes["name"].Value,child);
			}
			xmlDictionary.Add (storage);	
		}
	}
	/// <summary>
	/// Stores the first child under name and the second under name+suffix. For example, "Lib" with
	/// "Desc" gives keys "Lib" and "LibDesc", which matches XMLStorage's TName+"Desc".
	/// </summary>
	private void xmlHelperMultiple (string name, XmlNode node, string suffix) {
		storage.Add(name,node.FirstChild.InnerXml);
		storage.Add(name+suffix,node.FirstChild.NextSibling.InnerXml);
	}
	private void xmlHelperSingle (string name, XmlNode node) {
		storage.Add(name,node.FirstChild.InnerXml);
	}
	//load local xml
	private void loadLocalXML () {
			Debug.Log ("initializing offline components...");
			// Get the configuration from the bundled text asset by using XMLDocument.LoadXml().
			XmlDocument xmlDoc = new XmlDocument();
			// No external resources such as DTDs are fetched while parsing.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xmlDocument.text );
			if(xmlDoc == null) Debug.LogError("cannot load xml file.");
			//direct load xml
			else {
				loadXML=true; //overriden offline mode
				Debug.Log ("Loaded: virtualBELLAZO.xml");
				loadConfigOffline (xmlDoc);
			}
	}
	//load xml from the web or local
	IEnumerator Start () {
		Debug.Log ("initializing online components...");
		//for the online url
		string url = "http://campus-tour.example/xml/virtualBELLAZO.xml";
		WWW www = new WWW (url);
		yield return www;
		//loaded virtualBELLAZO.xml
		if(www.error == null) {
			Debug.Log ("Loaded virtualBELLAZO.xml");
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			// A body that is not XML falls back to the bundled file, as a failed download does.
			try { xmlDoc.LoadXml(www.text); } catch (XmlException) { loadLocalXML(); yield break; }
			loadConfigOffline (xmlDoc);
			loadXML=true;
		}
		//could not find online boolean or not connection
		else {
			Debug.Log ("ERROR: " + www.error);
			loadLocalXML();
		}
	}	
	//returns a string - the only function needed
	public string getXMLInfo(string name) {
		// Only the first landmark's dictionary is searched, so loading must have produced at least
		// one. A missing key returns null.
		xmlDictionary[0].TryGetValue(name,out description);
		return description;
	}
}
///============================storage==========================================================
public class XMLStorage {
	//storage for landmarks - first    
	private string XMLType; //select type
	public string TName, TDesc; //landmark names
	public string Title, Description; //landmark values
	public string bulletinName, url1, url2,url3; //utilized bulletin actual values
	public string OfficeCode, Officename; //utilized office values
	public bool enabledMap; //disable map buttons
	//construcotr
	public XMLStorage (string name, string type) {
		XMLType=type; //choose - type of xml to parse
		if(XMLType == "landmark") {
			TName=name; //landmark name
			setLandmarkValues(); //for name
			getXMLValues(); //output
		//maps are enabled
		enabledMap = true;
		}
		if(XMLType == "bulletin") {
			bulletinName=name;
			getXMLValues();
		}
		if(XMLType == "office") {
			OfficeCode=name;
			getXMLValues();
		}
	}
	//parse xml value 
	private void setLandmarkValues () {
		//always need description for landmark xml
		TDesc = TName+"Desc";
	}
	private void getXMLValues () {
		if(XMLType == "landmark") {
			Title = XMLParser.instance.getXMLInfo(TName);
			Description = XMLParser.instance.getXMLInfo(TDesc);
		}
		if(XMLType == "bulletin") {
			url1 = BulletinXMLParser.instance.getXMLInfo(bulletinName+"Img1");
			url2 = BulletinXMLParser.instance.getXMLInfo(bulletinName+"Img2");
			url3 = BulletinXMLParser.instance.getXMLInfo(bulletinName+"Img3");
		}
		if(XMLType == "office") {
			Officename = XMLParser.instance.getXMLInfo(OfficeCode);
		}
	}
}
