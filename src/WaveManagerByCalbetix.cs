/*
 * Runs the wave sequence and the mission clock for a level. Start activates the first wave and
 * records the enemy count. While CallUpdate is true, each Update counts TotalTime down and counts
 * tagged enemies. When no enemies remain it starts EnemiesDied, and when the shared player health
 * reaches zero or time runs out it ends the game. EnemiesDied destroys the finished wave and
 * activates the next; after four waves it shows the mission-accomplished object and unlocks the
 * next level. PlayerDied shows the game-over menu and deactivates this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;


[Serializable]
public class WaveManagerByCalbetix : MonoBehaviour
{
    public GUIText Text;
    public GameObject[] WavesArray;
    public GameObject GameOverMenu;
    public GameObject ControlsRef;
    private GameObject[] EnemiesRef;
    /// <summary>
    /// Gates the work in Update; EnemiesDied clears it so the coroutine starts only once while the
    /// next wave spawns.
    /// </summary>
    private bool CallUpdate = true;
    private int CompletedWavesCount;
    public GUIText TotalEnemiesText;
    public GUIText KilledEnemiesText;
    [HideInInspector]
    public bool StartTime;
    [HideInInspector]
    public float Timer;
    [HideInInspector]
    public bool Once;
    public float TotalTime;
    public GUIText TimeText;
    private int Minutes;
    private int Seconds = 1;
    private GameObject[] BulletsRef;
    private bool TimeOver;
    public GameObject MissionAccomplished;

    public virtual void Start()
    {
        Timer = Time.time;
        WavesArray[CompletedWavesCount].SetActive(true);
        Text.text = string.Empty;
        TotalEnemiesText.text = GameObject.FindGameObjectsWithTag("Enemy").Length.ToString();
    }

    public virtual void Update()
    {
        if (CallUpdate)
        {
            ControlsRef.SetActive(true);

            // When Once is set, for example by PlayerDied, the clock restarts from the current
            // time.
            if (Once)
            {
                Timer = Time.time;
                Once = false;
            }
            if (!PauseTextureontroller.Pause && StartTime && !TimeOver)
            {
                // Remaining time is the absolute value of elapsed minus TotalTime: with TotalTime
                // 120 and 30 seconds elapsed, 90 is shown as 01 : 30.
                float diffTime = Time.time - Timer;
                diffTime = Mathf.Abs(diffTime - TotalTime);
                Minutes = (int) (diffTime/60);
                Seconds = (int) (diffTime%60);
                // Time runs out once both parts are zero, that is, with under one second left.
                if (Minutes <= 0 && Seconds <= 0) TimeOver = true;
                TimeText.text = String.Format("{0:00} : {1:00}",Minutes,Seconds);
            }
            else if (StartTime && TimeOver)
            {
                // Reached on a later frame, because once TimeOver is set the countdown branch
                // above no longer matches.
                PlayerDied();
            }

            // Enemies are counted by tag every frame, so each live enemy must carry the Enemy tag.
            EnemiesRef = GameObject.FindGameObjectsWithTag("Enemy");

            if (EnemiesRef.Length <= 0 && PlayerHealth.health > 0)
            {
                StartCoroutine(EnemiesDied());
            }
            else if (EnemiesRef.Length > 0 && PlayerHealth.health <= 0)
            {
                GameObject.Find("AdMobNorreRixController").SendMessage("AdmobInterShow");
                PlayerDied();
            }
            // Kills are the recorded total minus the live enemies, e.g. 12 - 5 = 7.
            // TotalEnemiesText must hold an integer, or int.Parse throws.
            KilledEnemiesText.text = (int.Parse(TotalEnemiesText.text) - EnemiesRef.Length).ToString();

        }
    }

    public virtual IEnumerator EnemiesDied()
    {
        CallUpdate = false;
        WavesArray[CompletedWavesCount].SetActive(false);
        // Shows the one-based wave number, e.g. 1 after the first wave.
        Text.text = RuntimeServices.op_Addition(" Wave Completed\t", CompletedWavesCount + 1);
        Destroy(WavesArray[CompletedWavesCount]);
        CompletedWavesCount++;
        // Four waves finish the level, so WavesArray needs at least four entries.
        if (CompletedWavesCount == 4)
        {
            PlayerDied();
            MissionAccomplished.SetActive(true);
            // Builds the unlock key from the current level, e.g. level 2 writes Level3Unlocked =
            // 1, which the level-select buttons check.
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", PlayerPrefs.GetInt("PlayerLevel") + 1), "Unlocked") , 1 );
            
        }
        else
        {
            WavesArray[CompletedWavesCount].SetActive(true);
            // The recount runs one second after the next wave is activated, and then Update
            // resumes.
            yield return new WaitForSeconds(1);
            int TotalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
            if (TotalEnemies == 0)
                TotalEnemiesText.text = "0";
            else
                TotalEnemiesText.text = TotalEnemies.ToString();
            CallUpdate = true;
            Text.text = string.Empty;
        }
    }

    public virtual void PlayerDied()
    {
        Text.text = string.Empty;
        CallUpdate = false;
        GameObject PlayerObj = GameObject.FindGameObjectWithTag("Player");
        ControlsRef.SetActive(false);
        GameOverMenu.SetActive(true);
        PlayerObj.SetActive(false);
        Once = true;
        CallUpdate = true;
        // Deactivating this object stops further Update calls; CallUpdate stays true for any later
        // reactivation.
        gameObject.SetActive(false);
    }
}
