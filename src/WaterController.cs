/*
 * Fills a new root object with water prefabs in a grid below begin. Restart finds the player,
 * replaces any previous root, counts the root's children, spawns one batch and then sets
 * isAutoSpawn. Awake defaults maxWater to 1000 when it is zero. Refresh only recounts the root's
 * children.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;



public class WaterController : MonoBehaviour
{
    public Vector3 begin;
    public int waterCount;

    public bool isSpawn;
    public GameObject prefab;
    [HideInInspector]
    public Vector3 spawnPoint;
    [HideInInspector]
    public Transform waterRoot;

    public int maxWater;
    public bool isAutoSpawn;
    public Vector3 initRotate;
    public Vector3 waterCenter;
    public float waterCenterY;
    public float waterDelta;
    public int waterAroundPlayer;
    public Transform waterRender;
    public PlayerController player;
    public void Awake()
    {
        if (maxWater == 0) maxWater = 1000;
    }
    public void Restart()
    {
        player = GameObject.FindObjectOfType<PlayerController>();
        CreateRoot();
        // The root is brand new here, so the count is zero and a full batch can spawn.
        waterCount = waterRoot.childCount;
        WaterSpawn();
        isAutoSpawn = true;
    }

    private void CreateRoot()
    {
        if (waterRoot != null)
        {
            Destroy(waterRoot.gameObject);
        }
        waterRoot = new GameObject().transform;
        waterRoot.name = "Water Root";
    }
   

    public void Refresh(float deltaTime)
    {
        waterCount = waterRoot.childCount;
    }
    /// <summary> 
    /// spawn water
    /// </summary>
    private void WaterSpawn()
    {
        if (waterCount < maxWater)
        {
            var scale = 0.4f;
            // This local spawnPoint hides the field of the same name, which stays unchanged.
            var spawnPoint = begin;
            // Starts 3 + 0.4 * 2.5 = 4 units below begin.
            spawnPoint += new Vector3(0, -(3f + (scale * 2.5f)), 0);
            var spawnXpoint = spawnPoint.x - (scale);
            // Only whole rows of ten spawn, five at most: with 1000 free slots min(1000, 50) / 10
            // = 5 rows, and with 7 free slots 7 / 10 = 0 rows.
            var rows = Mathf.Min(maxWater - waterCount, 50) / 10;
            GameObject g;
            for (int j = 0; j < rows; j++)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Ten columns spaced 0.4 apart; a begin.x of 0 gives x from -2.4 to 1.2.
                    spawnPoint.x = spawnXpoint + i * scale - (scale * 5f);
                    g = Instantiate(prefab, spawnPoint, Quaternion.Euler(initRotate)) as GameObject;
                    g.transform.SetParent(waterRoot);
                }
                spawnPoint.y += (scale);
            }
        }
    }
}
