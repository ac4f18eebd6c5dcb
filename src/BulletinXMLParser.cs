using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
/// <summary>
/// Loads BulletinBoard.xml from the web, falling back to the bundled xmlDocument. The result is
/// flattened into string keys that getXMLInfo reads.
/// </summary>
public class BulletinXMLParser : MonoBehaviour {
	private string bulletinType;
	static string description = string.Empty;
	
	public bool loadBulletinXML;
	private List<Dictionary<string,string>> xmlDictionary = new List<Dictionary<string, string>>();
	private Dictionary<string,string> storage;
	
	
	public TextAsset xmlDocument;
	
	
	static BulletinXMLParser _instance;
	
	public static BulletinXMLParser instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<BulletinXMLParser>();
				//Tell unity not to destroy this object when loading a new scene!
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad(this);
		}else{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if(this != _instance)
				Destroy(this.gameObject);
		}
	}
	
	// Use this for initialization
	IEnumerator Start ()
	{
		if(!XMLParser.instance.loadXML){
			yield return null;
		}
		Debug.Log ("initializing bulletinBoard contents...");
		string url = "http://www.campus.example/vBELLAZO/xml/BulletinBoard.xml";
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null){
			// Setting this before parsing does no harm: parsing completes within this frame,
			// before any waiting coroutine resumes, and a body that is not XML falls back to the
			// bundled file.
			loadBulletinXML = true;
			Debug.Log ("Loaded: bulletinBoard.xml");
			XmlDocument xmlDoc = new XmlDocument();
			// Stops the parser from fetching external resources that the downloaded document
			// references.
			xmlDoc.XmlResolver = null;
			try { xmlDoc.LoadXml(www.text); } catch (XmlException) { loadLocalXML(); yield break; }
			loadConfigOffline(xmlDoc);
		}else{
			Debug.Log ("ERROR: "+ www.error);
			loadLocalXML();
			
		}
	}
	
	public void loadConfigOffline(XmlDocument xmlDoc){
		XmlNodeList nodeList = xmlDoc.GetElementsByTagName("BulletinBoard");
		foreach(XmlNode parent in nodeList){
			XmlNodeList child = parent.ChildNodes;
			storage = new Dictionary<string, string>();
			foreach(XmlNode info in child){				
				
				if(info.Name == "InformationalBulletin"){
					// Produces keys name+"Img1" to "Img3" from the first, second and last child.
					// With exactly two children, Img2 and Img3 come from the same node.
					xmlHelperMultiple(info.Attributes["name"].Value, info, "Img");
				}
				if(info.Name == "DepartmentalBulletin"){
					XmlNodeList rows = info.ChildNodes;
					foreach(XmlNode row in rows){
						// The key is the board name plus the row's name attribute; for example,
						// board X with row c1 gives "Xc1". Dictionary.Add throws on a repeated
						// key.
						xmlHelperSingle(info.Attributes["name"].Value,row.Attributes["name"].Value, row);
					}
				}
			}
			xmlDictionary.Add(storage);
		}
	}
	
	
	void xmlHelperMultiple(string name, XmlNode node, string suffix){
		storage.Add (name+suffix+1, node.FirstChild.InnerXml);
		storage.Add (name+suffix+2, node.FirstChild.NextSibling.InnerXml);
		storage.Add (name+suffix+3, node.LastChild.InnerXml);
	}
	
	void xmlHelperSingle(string board, string name, XmlNode node){
		storage.Add (board + name, node.InnerText);
	}
	void loadLocalXML(){
		
		Debug.Log ("initializing bulletin contents...");
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		xmlDoc.LoadXml(xmlDocument.text); // load the file.
		if(xmlDoc == null){
			Debug.LogError ("cannot load xml file.");
		}else{
			loadBulletinXML = true;
			Debug.Log ("Xml succesfully loaded");
			loadConfigOffline(xmlDoc);
		}
	}
	public string getXMLInfo(string name){
		// Only the first BulletinBoard element is searched. A missing key returns null.
		xmlDictionary[0].TryGetValue(name, out description);
		return description;
	}
}
