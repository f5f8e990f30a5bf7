/*
 * Keeps each configured spawn point producing cars on its own timer. Start marks every point as
 * ready. Each FixedUpdate spawns one car at every ready point, clears that point's flag, and
 * starts a coroutine that sets it ready again after the point's SecondsToSpawn. A spawned car is a
 * random prefab placed at the start point and mirrored by the point's facing. It is then given its
 * start and end positions so that it begins to move.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Assets.scenes.game_scenes.level_1
{
    public class CarsSpawnScript : MonoBehaviour
    {
        public List<SpawnPointInfo> SpawnPoints;

        public List<GameObject> CarsPrefab;
        // Use this for initialization
        void Start()
        {
            foreach (SpawnPointInfo info in SpawnPoints)
            {
                info.ReadyToSpawn = true;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void FixedUpdate()
        {
            foreach (SpawnPointInfo spawnPointInfo in SpawnPoints)
            {
                if (spawnPointInfo.ReadyToSpawn)
                {
                    spawnPointInfo.ReadyToSpawn = false;
                    SpawnCar(spawnPointInfo);
                    // The flag is cleared before the wait starts, so a point spawns at most once
                    // per interval. With SecondsToSpawn set to 3, a point produces a car every 3
                    // seconds.
                    StartCoroutine(MakeSpawnPointReady(spawnPointInfo));
                }
            }
        }

        private IEnumerator MakeSpawnPointReady(SpawnPointInfo spawnPointInfo)
        {
            yield return new WaitForSeconds(spawnPointInfo.SecondsToSpawn);
            spawnPointInfo.ReadyToSpawn = true;
        }

        private void SpawnCar(SpawnPointInfo spawnPointInfo)
        {
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count - 1.
            int spawnIndex = UnityEngine.Random.Range(0, CarsPrefab.Count);
            var spawnedCar = (GameObject)Instantiate(CarsPrefab[spawnIndex],
                spawnPointInfo.StartPoint.position, Quaternion.identity);
            // Facing sets only the car's x scale. The direction of travel comes from the start and
            // end points passed below.
            switch (spawnPointInfo.CarFace)
            {
                case CarFacing.LeftToRight:
                    spawnedCar.transform.localScale = new Vector3(1, 1, 1);
                    break;
                case CarFacing.RightToLeft:
                    spawnedCar.transform.localScale = new Vector3(-1, 1, 1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            var carMovesScript = spawnedCar.GetComponent<CarMovesScript>();
            // The spawned prefab must carry a CarMovesScript; this call is what lets the car start
            // moving.
            carMovesScript.SetPositions(spawnPointInfo.StartPoint.transform.position, spawnPointInfo.EndPoint.position);
        }
    }
}
