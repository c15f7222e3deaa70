using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class WaveManager : MonoBehaviour
{
	private GameObject[] EnemiesRef;

	/// <summary>
	/// Continue  between all components and scenes, but not in inspector context
	/// </summary>
	[NonSerialized]
	public static int WaveNum = 0;

	//Inspector
	public GameObject[] Waves;
	public string[] WaveEndMessages;
	public int[] NumEenemyWave;

	public int NumEnemyInWave;
	
	public float TimeBeforeStartWave = 7;
	
	public GameObject player;

	public GameObject WaveEndMenu;
	public GameObject WaveEndCamera;
	public GameObject controls;
	//InActive Variables
	
	private int TotalWaves;
	/// <summary>
	/// Continues between multiple scenes = true
	/// </summary>
	private bool spawnenable = true;
	
	[NonSerialized]
	public static bool isWaveComplete;//Continues between all game Wave and Scenes


	
	// Use this for initialization
	public void Start()
	{

		TotalWaves = Waves.Length;
		
		spawnenable = true;
		WaveNum = 0;

		Waves[WaveNum].SetActive (true);
	}
	
	// Update is called once per frame
	public void Update()
	{
		Debug.Log (spawnenable);

		if (spawnenable) {

			//response to user's selected level
			if(WaveNum < NumEenemyWave.Length)
				NumEnemyInWave = NumEenemyWave[WaveNum];

			EnemiesRef = GameObject.FindGameObjectsWithTag ("Enemy");

			if (EnemiesRef.Length <= 0 && isWaveComplete)
				StartCoroutine (AllEnemiesDied ());
			else if (EnemiesRef.Length <= 0 && !isWaveComplete)
				StartCoroutine (AllEnemiesDied ());
		}
	}

	public IEnumerator AllEnemiesDied()
	{
		spawnenable = false;
		yield return new WaitForSeconds (.5f);
		ActionToPerformAfterWaveOver(true);

		
	}

	public void ActionToPerformAfterWaveOver(bool waveStatus)
	{
		isWaveComplete = waveStatus;

		spawnenable = false;
		Waves [WaveNum].SetActive (false);
		OnCompleteAction ();

	}

	public void SetOnlyPlayingObjects(bool val)
	{
		player.SetActive (val);
		controls.SetActive (val);


	}

	public void NextWave()
	{
		WaveNum++;

		if(WaveNum < NumEenemyWave.Length)
			NumEnemyInWave = NumEenemyWave[WaveNum];

		Debug.Log (Waves.Length);

		Waves [WaveNum].SetActive (true);

		spawnenable = true;

	}
	
	public void OnCompleteAction()
	{
		if(WaveNum + 1 < TotalWaves)
			NextWave();
	}
}
