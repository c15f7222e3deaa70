/*
 * Runs enemy waves. A repeating invoke spawns one enemy per interval at successive spawn points
 * until the wave's quota is used up. Update then waits for no "Enemy"-tagged objects to remain
 * before it starts WaveComplete. It also reloads the scene through PlayerDie when health reaches
 * zero. Each completed wave adds two enemies, and the run ends after WaveCount plus one waves.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class EnemySpawning : MonoBehaviour 
{
	public GameObject[] EnemysToSpawn;
	public Transform[] SpawnPoints;
	public int WaveCount = 1;
	public GUIText Text;
	[System.NonSerialized]
	public static int SpawnIndex = 1;
	[System.NonSerialized]
	public static int EnemyIndex = 1;
	private float SpawnRecursiveTime;
	private float TimeBeforeSpawn;
	private int  NoOfEnemies = 4;
	private int  NoOfWaves = 1;
	/// <summary>
	/// Starts at 1 and goes up on each spawn. With NoOfEnemies 4, the calls at Count 1 to 4 spawn
	/// and Count ends at 5, which Update reads as wave finished.
	/// </summary>
	private int  Count = 1;
	private bool PlayerDied;
	private bool MissionAccomplished;
	private bool Spawned;
	private float TempSpawnTimeStorage;
	private float Index;
	
	public virtual void  Start ()
	{	
	Index = 0;
	SpawnRecursiveTime = 4.0f;
	TempSpawnTimeStorage = SpawnRecursiveTime;
	Text.text = string.Empty;
	PlayerHealth.health = 100;
	InvokeRepeating ("SpawnEnemies", TimeBeforeSpawn, SpawnRecursiveTime);
	
	}
	
	public virtual void  Update ()
	{	 
		if (Spawned) {
			GameObject[] enemy = GameObject.FindGameObjectsWithTag ("Enemy");
			if (enemy.Length <= 0 && PlayerDied != true && Count > NoOfEnemies) {
				SpawnRecursiveTime = TempSpawnTimeStorage;
				StartCoroutine (WaveComplete ());
			} else if (enemy.Length <= 0 && PlayerDied != true && Count < NoOfEnemies) {
				TempSpawnTimeStorage = SpawnRecursiveTime;
				SpawnRecursiveTime = 0;
				SpawnEnemies ();
			}
			
			if (PlayerHealth.health <= 0) {
				StartCoroutine (PlayerDie (true));
			}
		}
		// Wraps the spawn point cursor back to the first point.
		if (Index >= SpawnPoints.Length) {
			Index = 0;
		}
	}
	
	public virtual IEnumerator WaveComplete ()
	{
		// Cleared first so Update does not start this coroutine again during the waits. The next
		// spawn sets it back to true.
		Spawned = false;
		yield return new WaitForSeconds(1.0f);
		// NoOfWaves counts from 1, so with WaveCount 1 the first completion starts a second wave
		// and the second completion ends the mission.
		if (NoOfWaves <= WaveCount) {
		SpawnRecursiveTime -= 1;
		Text.text = " Wave Completed\t" + NoOfWaves;
		NoOfWaves += 1;
		Count = 1;
		Index = 0;
		// Wave sizes grow 4, 6, 8 and so on.
		NoOfEnemies += 2;
		yield return new WaitForSeconds(2.0f);
		Text.text = string.Empty;
		} else {
		Text.text = " Mission Accomplished\tReloading Level ";
		MissionAccomplished = true;
		Application.LoadLevel("D_Scene1-GamePlay");
		}
	}
	
	public virtual IEnumerator PlayerDie (bool Status)
	{
		Text.text = " Mission Failed You Died Reloading Level ";
		yield return new WaitForSeconds(1.0f);
		PlayerDied = Status;
		Application.LoadLevel("D_Scene1-GamePlay");
	}
	
	public virtual void  SpawnEnemies ()
	{
		if (Count <= NoOfEnemies) {
			Count += 1;
			if (PlayerDied == true || MissionAccomplished == true)
				return;
			EnemyIndex = Random.Range (0, EnemysToSpawn.Length); // select enemy
			SpawnIndex = (int)Index;
			Instantiate (EnemysToSpawn[EnemyIndex], SpawnPoints[SpawnIndex].position, SpawnPoints[SpawnIndex].rotation);
			Spawned = true;
			Index += 1;
		}
	}
}
