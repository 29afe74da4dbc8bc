/*
 * At scene start, sets the skybox, water material and fog color for the level chosen in the main
 * menu. Each level number is mapped to an entry of skyboxesAndValues, and that entry's three
 * values are applied.
 */
using UnityEngine;

public class GeneraliseMaterials : MonoBehaviour {

	public GameObject DayWater;


	public SkyboxesAndValues[] skyboxesAndValues;

	int CurrentLevel;
	void Start () {
		CurrentLevel = MainMenuManagerNew.SelectedLevel;
		changeskyBox (CurrentLevel);
	}
	void changeskyBox(int LevelNumber){

		// SelectedLevel is 1-based: levels 1–8 map to entries 0–7, later levels reuse those
		// entries, and every other value falls back to entry 0. For example, level 10 gives case
		// 9, which is entry 1. The array needs at least eight entries.
		switch (LevelNumber-1) {
		case 0:
			SetSkyBoxAndColors(0);
			break;

		case 1:
			SetSkyBoxAndColors(1);
			break;

		case 2:
			SetSkyBoxAndColors(2);
			break;

		case 3:
			SetSkyBoxAndColors(3);
			break;

		case 4:
			SetSkyBoxAndColors(4);
			break;

		case 5:
			SetSkyBoxAndColors(5);
			break;

		case 6:
			SetSkyBoxAndColors(6);
			break;

		case 7:
			SetSkyBoxAndColors(7);
			break;

		case 8:
			SetSkyBoxAndColors(6);
			break;

		case 9:
			SetSkyBoxAndColors(1);
			break;

		case 10:
			SetSkyBoxAndColors(2);
			break;

		case 11:
			SetSkyBoxAndColors(4);
			break;

		case 12:
			SetSkyBoxAndColors(0);
			break;

		case 13:
			SetSkyBoxAndColors(2);
			break;

		case 14:
			SetSkyBoxAndColors(1);
			break;

		case 15:
			SetSkyBoxAndColors(4);
			break;

		case 16:
			SetSkyBoxAndColors(2);
			break;

		case 17:
			SetSkyBoxAndColors(4);
			break;

		case 18:
			SetSkyBoxAndColors(1);
			break;

		case 19:
			SetSkyBoxAndColors(0);
			break;

		case 20:
			SetSkyBoxAndColors(0);
			break;

		default:
			SetSkyBoxAndColors(0);
			break;
		}
	}

	void SetSkyBoxAndColors(int index){
		RenderSettings.skybox = skyboxesAndValues [index].SkyboxMaterial;
		DayWater.GetComponent<Renderer>().material = skyboxesAndValues[index].Watermaterial;
		RenderSettings.fogColor = skyboxesAndValues [index].FogColor;
	}


	[System.Serializable]
	public class SkyboxesAndValues{
		public Material SkyboxMaterial;
		public Color FogColor;
		public Material Watermaterial;
	}
}
