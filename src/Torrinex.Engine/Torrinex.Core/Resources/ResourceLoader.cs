using System.IO;
using UnityEngine;

namespace Torrinex.Core
{
	/// <summary>
	/// Wrapper for loading game assets from paths: It is accepted that assets will only be loaded from
	/// the resources path and therefore all asset names passed are assumed to be from the resources directory.
	/// </summary>
	public static class ResourceLoader
	{
		/// <summary>
		/// LoadAsset does not append these extensions, because Resources.Load takes paths without
		/// them.
		/// </summary>
		public const string PREFAB_EXTENSION = ".prefab";
		public const string SCRIPTABLE_OBJECT_EXTENSION = ".asset";
		public const string CS_SCRIPT_EXTENSION = ".cs";


		/// <summary>
		/// The directories end in "/", so Path.Combine("Item Prefabs/", "Bow") gives "Item
		/// Prefabs/Bow", relative to a Resources folder. Resources.Load returns null when nothing
		/// of type T is found there.
		/// </summary>
		public const string LOCAL_ITEM_PREFAB_DIR = "Item Prefabs/";
		public const string LOCAL_ITEM_DATA_DIR = "Item Data/";
		public const string LOCAL_UI_PREFAB_DIR = "UI Prefabs/";


		//(ENGINE) ASSET LOADER
		//--------------------------------------------------------------------------------------------
		public static T LoadPrefab<T>(string directory, string fileName) where T : Object
			=> LoadAsset<T>(directory, fileName, PREFAB_EXTENSION);
		//--------------------------------------------------------------------------------------------


		//BACKEND METHODS -----------------------------------------------------------
		public static T LoadAsset<T>(string directory, string fileName, string extension) where T : Object
			=> Resources.Load<T>(Path.Combine(directory, fileName));
		//---------------------------------------------------------------------------
	}
}
