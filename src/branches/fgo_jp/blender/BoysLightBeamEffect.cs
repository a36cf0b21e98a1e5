/*
 * Draws light rays between a source and a target object, each with random placement, colour,
 * width, duration and alpha. Awake spreads timeToSpawnAll over numRays to get the spawn interval,
 * then spawns the first ray. Update adds one ray per interval until numRays exist, and gives new
 * random values to any ray whose lifetime has ended, so the set keeps cycling. With prewarm,
 * OnStartEffect creates all rays at once and staggers their clocks by the spawn interval.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoysLightBeamEffect : ScreenEffect
{
    [SerializeField] private GameObject rayParent = null;
    [SerializeField] private GameObject sourceObject = null;
    [SerializeField] private GameObject targetObject = null;
    [SerializeField] private GameObject rayPrefab = null;

    [SerializeField] private List<RayColor> rayColors = null;

    [SerializeField] private Vector3 positionRange = Vector3.zero;
    [SerializeField] private float radiusA = 1.0f;
    [SerializeField] private float radiusB = 1.0f;

    [SerializeField] private float widthRatio = 1.5f;
    [SerializeField] private float minWidth = 1.0f;
    [SerializeField] private float maxWidth = 4.0f;

    [SerializeField] private float minDuration = 2.0f;
    [SerializeField] private float maxDuration = 6.0f;

    [SerializeField] private float minAlpha = 0.4f;
    [SerializeField] private float maxAlpha = 0.8f;

    [SerializeField] private int numRays = 10;
    private float timeToSpawnAll = 3.0f;

    private float spawnInterval = 1.0f;
    private float currentCountdown;
    private List<BoysLightRayBehavior> rays;

    private void SetRayValues(BoysLightRayBehavior ray)
    {
        // Both ends share one random offset, scaled by radiusA at the source and by radiusB at the
        // target. TransformVector applies this object's rotation and scale to that offset.
        var position = new Vector3(
            Random.Range(-positionRange.x, positionRange.x),
            Random.Range(-positionRange.y, positionRange.y),
            Random.Range(-positionRange.z, positionRange.z)
        );

        ray.beginPosition = sourceObject.transform.position + transform.TransformVector(position * radiusA);
        ray.endPosition = targetObject.transform.position + transform.TransformVector(position * radiusB);
        // The integer Random.Range excludes its maximum, so the index stays within 0..Count-1.
        // rayColors must hold at least one entry.
        ray.color = rayColors[Random.Range(0, rayColors.Count)];

        var width = Random.Range(minWidth, maxWidth);
        ray.widthA = width;
        // For example, width 2 with a ratio of 1.5 gives 2 at the start and 3 at the end.
        ray.widthB = width * widthRatio;

        ray.duration = Random.Range(minDuration, maxDuration);
        ray.alpha = Random.Range(minAlpha, maxAlpha);
        ray.ResetRay();
    }

    private void SpawnRay()
    {
        var ray = ComponentUtil.GetComponent<BoysLightRayBehavior>(rayPrefab.CreateGameObject(rayParent));
        SetRayValues(ray);
        rays.Add(ray);
        currentCountdown = spawnInterval;
    }

    private void Awake()
    {
        // With the defaults this is 3 / 10 = 0.3 seconds between spawns.
        spawnInterval = timeToSpawnAll / numRays;
        rays = new List<BoysLightRayBehavior>();
        SpawnRay();
    }

    private void Update()
    {
        if (rays.Count < numRays)
        {
            // SpawnRay resets the countdown to spawnInterval, so a new ray appears only after the
            // interval has elapsed again.
            if (currentCountdown <= 0)
            {
                SpawnRay();
            }
            currentCountdown -= Time.deltaTime;
        }

        foreach (var ray in rays)
        {
            if (ray.IsComplete)
            {
                SetRayValues(ray);
            }
        }
    }

    public override void OnStartEffect(bool prewarm)
    {
        if (prewarm)
        {
            while (rays.Count < numRays)
            {
                SpawnRay();
            }
            var offset = 0.0f;
            foreach (var ray in rays)
            {
                // With the defaults the offsets are 0, 0.3, 0.6 and so on. Any ray whose offset
                // reaches its duration counts as complete and gets new values on the next Update.
                ray.SetCurrentTime(offset);
                offset += spawnInterval;
            }
        }
    }
}
