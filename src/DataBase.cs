using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Text;
using UnityEngine.Purchasing;
using UnityEngine.UI;
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using DG.Tweening;
#endif
using GoogleMobileAds.Api;




//<summary>
//게임에 관련된 모든 데이터들을 관리합니다
//</summary>

public class DataBase : Singleton<DataBase> 
{

	public BigMapData finaleBigMapData;

	public static bool testMode = false;
	//게임 저장 데이터
	private string data;
	//파싱용 딕셔너리
	private Dictionary<string, int> parseData;
	//맵 데이터
	public Dictionary<string, MapData> mapData;
	//플레이 상태 데이터
	//플레이 하는 캐릭터
	public CHARACTER playChar = CHARACTER.Wolf;
	//이전 씬 정보
	public SCENE prevScene = SCENE.Main;
	//현재 씬 정보
	public SCENE curScene = SCENE.Main;
	//플레이 하는 맵의 종류
	public MAP playMap;
	public LEVEL playLevel;

	public MapData curStageData;

	public string[] curNormalStageSet;
	public bool[] isClearNormalStageSet;
	public bool[] isClearBigmapStageSet;

	//현재 챕터 정보
	public int curChapter = 1;
	//현재 파트 번호
	public int curPartNum = -1;
	//현재 스테이지 정보
	public int curStageNum = 1;
	//현재 스테이지 코드 정보
	public string curStage = "1001";
	//현재 노멀 페이지 정보
	public int curNormalPageNum = -1;
	//스테이지 클리어여부
	private bool _stageClr = false;
	public bool stageClr
	{
		set {this._stageClr = value;}
		get {return this._stageClr;}
	}
	//챕터 클리어 여부
	public bool chapterClr = false;
	//게임 재시작 여부
	public bool returnMain = false;
	//튜토리얼 진행여부
	public bool mainTutorialOn = true;

	//빅 맵 존
	public int bigMapZoneNum = 1;

	public Texture2D normalMapAtlas;
	public Texture2D bigMapAtlas;
	
	public GameObject curUiObj;

	//별점보여주는 타이밍
	public const int firstRatePopupOnNum = 13;
	//두번째 별점 보여주는 타이밍(기본 150)
	public const int secondRatePopupOnNum = 150;

	public BackButtonClickDelegate backButtonClickDelegate;
	public BackButtonClickDelegate popUpDelegate;
	public BackButtonClickDelegate doublePopUpDelegate;
	//두 캐릭터별 맵 정보
	public BigMapData[] deerBigMapData = new BigMapData[4];
	public BigMapData[] wolfBigMapData = new BigMapData[4];

	public NormalMapData[] deerNormalMapData = new NormalMapData[3];
	public NormalMapData[] wolfNormalMapData = new NormalMapData[3];

	//광고 출력을 위한 설정
	public const int adViewMinTime = 60;
	public const int adViewMaxTime = 600;
	public const int adViewMinClearCount = 4;
	public const int adViewMaxClearCount = 4;
	//광고출력횟수
	public int adClearCount = 0;
	public int adTimeCount = 540;

	//전역 텍스트 출력용
	private StringBuilder stringBuilder = new StringBuilder();

	//애니메이션 시작 보여줄 좌표
	public Vector3 bigMapAnimationStartPos;

	//테스트플레이 모드
	public static bool gameSkipMode = false;

	//게임 시작시 실행
	void Awake()
	{
		//Data is Already
		if(GetInstance.mapData != null)
		{
			return;
		}
		PlayerPrefs.SetInt("ReturnMain", 0);
		
		//Device Power Save Setting
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//Frame Set
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		//XML 맵파일 로드
		XmlMapFileLoad();
	}

	IEnumerator Start()
	{
		yield return null;
		//Google Play Game Service Login
		GPGSMng.GetInstance.InitializeGPGS();
		GPGSMng.GetInstance.LoginGPGS();
		GPGSMng.GetInstance.AdmobStart();
	}

	//안드로이드 백버튼 입력이벤트
	//특정 UI가 켜저있을 경우 UI끄기(예. 스테이지 상세보기)
	//특수 UI가 켜져있을 경우 UI끄기(예. 저장,불러오기)
	//아니면 이전 씬으로 가기
	public void BackButtonClickEvent()
	{
		if(doublePopUpDelegate != null)
		{
			doublePopUpDelegate();

			doublePopUpDelegate = null;
		}
		else if(popUpDelegate != null)
		{
			popUpDelegate();

			popUpDelegate = null;
		}
		else if(backButtonClickDelegate != null)
		{
			backButtonClickDelegate();

			backButtonClickDelegate = null;
		}
	}

	//XML Map파일 Loading
	void XmlMapFileLoad()
	{
		string _name;
		string contents;
		int _width = 0;
		int _height = 0;
		int _xPos = 0;
		int _yPos = 0;
		int _size = 0;
		List<int> divisionList = new List<int>();

		mapData = null;
		mapData = new Dictionary<string, MapData>();

		TextAsset xmlText = Resources.Load("Xml/imgInfo", typeof(TextAsset)) as TextAsset;
		XmlDocument XmlDoc = new XmlDocument();

		XmlDoc.LoadXml(xmlText.ToString());
		XmlElement root = XmlDoc["data"];

		XmlNodeList nodeListAtlas = root.GetElementsByTagName("img_atlas");

		for(int i = 0; i < nodeListAtlas.Count; i++)
		{
			XmlNode addAtlasInfoNode = nodeListAtlas[i];
			string addAtlasInfoNodeCode = addAtlasInfoNode.Attributes["atlasCode"].Value;

			if(addAtlasInfoNodeCode == "2")
			{
				XmlNodeList childList = addAtlasInfoNode.ChildNodes;

				for(int j = 0; j < childList.Count; j++)
				{
					XmlNode addMapInfoNode = childList[j];

					if(addMapInfoNode.LocalName == "img")
					{
						string id = addMapInfoNode.Attributes["key"].Value;
						
						_name = null;
						contents = null;

						if(Application.systemLanguage == SystemLanguage.French)
						{
							_name = addMapInfoNode.Attributes["name_fr"].Value;
						}
						else if(Application.systemLanguage == SystemLanguage.Spanish)
						{
							_name = addMapInfoNode.Attributes["name_es"].Value;
						}
						else if(Application.systemLanguage == SystemLanguage.German)
						{
							_name = addMapInfoNode.Attributes["name_de"].Value;
						}
						else if(Application.systemLanguage == SystemLanguage.Russian)
						{
							_name = addMapInfoNode.Attributes["name_ru"].Value;
						}
						else if(Application.systemLanguage == SystemLanguage.Korean)
						{
							_name = addMapInfoNode.Attributes["name_kr"].Value;
						}
						else if(Application.systemLanguage == SystemLanguage.Japanese)
						{
							_name = addMapInfoNode.Attributes["name_ja"].Value;
						}
						else
						{
							_name = addMapInfoNode.Attributes["name_en"].Value;
						}

						_width = int.Parse(addMapInfoNode.Attributes["w"].Value);
						_height = int.Parse(addMapInfoNode.Attributes["h"].Value);
						_xPos = int.Parse(addMapInfoNode.Attributes["x"].Value);
						_yPos = int.Parse(addMapInfoNode.Attributes["y"].Value);

						if(addMapInfoNode.Attributes["area_size"] == null)
						{
							_size = 0;
							mapData.Add(
								id, 
								new MapData(
									false, _name, string.Empty, _width, _height, _xPos, _yPos, _size, null
								)
							);
						}
						else
						{
							_size = int.Parse(addMapInfoNode.Attributes["area_size"].Value);

							if(addMapInfoNode.Attributes["completeDivision"] != null)
							{
								string division = addMapInfoNode.Attributes["completeDivision"].Value;
								string divisionData = null;
								divisionList = new List<int>();

								for(int d = 0; d < division.Length; d++)
								{
									if(division[d] != ',')
									{
										divisionData += division[d];
									}
									else
									{
										divisionList.Add(int.Parse(divisionData));
										divisionData = null;
									}

									if(d == division.Length - 1)
									{
										divisionList.Add(int.Parse(divisionData));
										divisionData = null;
									}
								}

								mapData.Add(
									id, 
									new MapData(
										true, _name, string.Empty, _width, _height, _xPos, _yPos, _size, divisionList
									)
								);
							}
							else
							{
								divisionList = new List<int>();
								mapData.Add(
									id, 
									new MapData(
										true, _name, string.Empty, _width, _height, _xPos, _yPos, _size, divisionList
									)
								);
							}
						}
					}
				}
			}
			else if(addAtlasInfoNodeCode == "3")
			{
				XmlNodeList childList = addAtlasInfoNode.ChildNodes;

				for(int j = 0; j < childList.Count; j++)
				{
					XmlNode addMapInfoNode = childList[j];
					string id = addMapInfoNode.Attributes["key"].Value;
					_name = null;
					contents = null;

					if(Application.systemLanguage == SystemLanguage.French)
					{
						_name = addMapInfoNode.Attributes["name_fr"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_fr").InnerText;
					}
					else if(Application.systemLanguage == SystemLanguage.Spanish)
					{
						_name = addMapInfoNode.Attributes["name_es"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_es").InnerText;
					}
					else if(Application.systemLanguage == SystemLanguage.German)
					{
						_name = addMapInfoNode.Attributes["name_de"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_de").InnerText;
					}
					else if(Application.systemLanguage == SystemLanguage.Russian)
					{
						_name = addMapInfoNode.Attributes["name_ru"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_ru").InnerText;
					}
					else if(Application.systemLanguage == SystemLanguage.Korean)
					{
						_name = addMapInfoNode.Attributes["name_kr"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_kr").InnerText;
					}
					else if(Application.systemLanguage == SystemLanguage.Japanese)
					{
						_name = addMapInfoNode.Attributes["name_ja"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_ja").InnerText;
					}
					else
					{
						_name = addMapInfoNode.Attributes["name_en"].Value;
						contents = addMapInfoNode.SelectSingleNode("contents_en").InnerText;
					}

					_width = int.Parse(addMapInfoNode.Attributes["w"].Value);
					_height = int.Parse(addMapInfoNode.Attributes["h"].Value);
					_xPos = int.Parse(addMapInfoNode.Attributes["x"].Value);
					_yPos = int.Parse(addMapInfoNode.Attributes["y"].Value);
					_size = int.Parse(addMapInfoNode.Attributes["area_size"].Value);

					string division = addMapInfoNode.Attributes["completeDivision"].Value;
					stringBuilder.Remove(0, stringBuilder.Length);
					divisionList = new List<int>();

					for(int d = 0; d < division.Length; d++)
					{
						if(division[d] != ',')
						{
							stringBuilder.Append(division[d]);
						}
						else
						{
							divisionList.Add(int.Parse(stringBuilder.ToString()));
							stringBuilder.Remove(0, stringBuilder.Length);
						}

						if(d == division.Length - 1)
						{
							divisionList.Add(int.Parse(stringBuilder.ToString()));
							stringBuilder.Remove(0, stringBuilder.Length);
						}
					}

					mapData.Add(
						id, 
						new MapData(
							true, _name, contents, _width, _height, _xPos, _yPos, _size, divisionList
						)
					);
				}
			}
		}
	}

	//데이터 로드를 문자열로 받아 파싱합니다.
	public void StringToGameData(string _data)
	{
		data = _data;
		if(data == null)
		{
			Debug.Log("data is Empty");
			return;
		}

		bool isText = false;

		StringBuilder keyData = new StringBuilder();
		StringBuilder valData = new StringBuilder();

		parseData = null;
		parseData = new Dictionary<string, int>();

		for(int i = 0; i < data.Length; i++)
		{
			if(data[i] == '|')
			{
				parseData.Add(keyData.ToString(), int.Parse(valData.ToString()));

				isText = false;
				keyData.Remove(0, keyData.Length);
				valData.Remove(0, valData.Length);
				continue;
			}
			else if(data[i] == ',')
			{
				isText = true;
			}
			else if(!isText)
			{
				keyData.Append(data[i]);
			}
			else
			{
				valData.Append(data[i]);
			}
		}

		string[] keys = new string[parseData.Count];
		int[] values = new int[parseData.Count];

		parseData.Keys.CopyTo(keys, 0);
		parseData.Values.CopyTo(values, 0);

		for(int i = 0; i < parseData.Count; i++)
		{
			PlayerPrefs.SetInt(keys[i], values[i]);
		}
		
		PlayerPrefs.Save();
	}

	public void DataReset()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	//게임 저장할 데이터값을 문자열로 반환합니다.
	public string GameDataToString()
	{
		if(parseData != null)
		{
			parseData = null;
		}
		parseData = new Dictionary<string, int>();

		if(data != null)
		{
			data = null;
		}

		string[] _keys = new string[mapData.Count];
		MapData[] _values = new MapData[mapData.Count];
		mapData.Keys.CopyTo(_keys, 0);
		mapData.Values.CopyTo(_values, 0);
		
		for(int i = 0; i < mapData.Count; i++)
		{
			
			if(!_values[i].bigMap)
			{
				if(PlayerPrefs.HasKey(_keys[i]))
				{
					parseData.Add(_keys[i], 1);
				}
			}
			else
			{
				if(PlayerPrefs.HasKey(_keys[i]))
				{
					parseData.Add(_keys[i], 1);
				}

				int areaCount = _values[i].height * _values[i].width / _values[i].size;
				for(int b = 1; b <= areaCount; b++)
				{
					stringBuilder.Remove(0, stringBuilder.Length);
					stringBuilder.Append(_keys[i] + "_" + b);
					
					if(PlayerPrefs.HasKey(stringBuilder.ToString()))
					{
						parseData.Add(stringBuilder.ToString(), 1);
					}
				}
			}
		}

		for(int i = 0; i < 6; i++)
		{
			stringBuilder.Remove(0, stringBuilder.Length);
			stringBuilder.Append(CHARACTER.Deer.ToString() + "Level_" + i);
			
			if(PlayerPrefs.HasKey(stringBuilder.ToString()))
			{
				parseData.Add(stringBuilder.ToString(), 1);
			}

			stringBuilder.Remove(0, stringBuilder.Length);
			stringBuilder.Append(CHARACTER.Wolf.ToString() + "Level_" + i);
			
			if(PlayerPrefs.HasKey(stringBuilder.ToString()))
			{
				parseData.Add(stringBuilder.ToString(), 1);
			}
		}

		if(PlayerPrefs.HasKey("AdOff"))
		{
			parseData.Add("AdOff", 1);
		}

		if(PlayerPrefs.HasKey("FinaleOpen"))
		{
			parseData.Add("FinaleOpen", 1);
		}

		if(PlayerPrefs.HasKey("PlayEnding"))
		{
			parseData.Add("PlayEnding", 1);
		}

		if(PlayerPrefs.HasKey("FirstStart"))
		{
			parseData.Add("FirstStart", PlayerPrefs.GetInt("FirstStart"));
		}

		return DataBoxing();
	}

	string DataBoxing()
	{
		stringBuilder.Remove(0, stringBuilder.Length);

		string[] _keys = new string[parseData.Count];
		int[] _values = new int[parseData.Count];

		parseData.Keys.CopyTo(_keys, 0);
		parseData.Values.CopyTo(_values, 0);

		for(int i = 0; i < parseData.Count; i++)
		{
			stringBuilder.Append(_keys[i] + "," + _values[i].ToString() + "|");
		}

		data = null;
		data = stringBuilder.ToString();

		return stringBuilder.ToString();
	}
	
	public class MapData
	{
		public MapData(bool _bigMap, string _name, 
		string _content, int _width, int _height, 
		int _xPos, int _yPos, int _size, List<int> division)
		{
			this.bigMap = _bigMap;
			this.name = _name;
			this.content = _content;
			this.width = _width;
			this.height = _height;
			this.xPos = _xPos;
			this.yPos = _yPos;
			this.size = _size;
			this.completeDivision = division;
		}

		public bool bigMap = false;
		public string name;
		public string content;
		public int width;
		public int height;
		public int xPos;
		public int yPos;
		public int size;
		public List<int> completeDivision = new List<int>();
	}

	public delegate void BackButtonClickDelegate();

	public enum CHARACTER 
	{
		Deer, 
		Wolf,
		Together
	};

	public enum MAP
	{
		Normal,
		Big
	};

	public enum LEVEL
	{
		Easy,
		Normal,
		Hard,
		Prologue = 10
	};

	public enum SCENE
	{
		CharacterSelect,
		Main,
		NormalList,
		BigmapList,
		FinaleList,
		Game,
		Tutorial,
		Intro,
		CollectionBook
	};

	[Serializable]
	public class BigMapData
	{
		public Sprite[] illustSpr;
		public string[] mapKey;
	};

	[Serializable]
	public class NormalMapData
	{
		public string[] mapKey;
	};
}
