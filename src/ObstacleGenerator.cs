/*
 * Spawns pooled obstacles just below the lower limit each time a shrinking timer runs out. Refresh
 * is called from outside with a time step and advances the timer. It removes the first obstacle
 * under the root once that obstacle passes limit.Up, and counts down each type's start delay. It
 * then spawns one obstacle of a type chosen by weighted random among the types whose delay has
 * passed. Every ObstacleGeneratorFilter on this object then checks the spawned obstacle and may
 * remove it. Awake makes sure a root object and a pool object exist, then resets the timers and
 * fills the per-type pools.
 */
using UnityEngine;

public class ObstacleGenerator : MonoBehaviour
{
    public float periodStart = 5.0f;
    public float periodDiscount = 0.025f;

    /// <summary>
    /// Per-type settings: chance is a relative weight, delay is the seconds before the type may
    /// spawn after a restart, and count is the pool size.
    /// </summary>
    [System.Serializable]
    public class ObstacleGeneratorPrefab
    {        
        public DynamicObstacle obstacle;
        [Range(0, 100)]
        public float chance;
        [Range(0, 120)]
        public float delay;
        [Range(1, 10)]
        public int count;
        public DynamicObstacle[] pool;

        protected float remain;
        
        public void Reset()
        {
            foreach (var it in pool)
                it.Remove();
            remain = delay;
        }

        public void Update()
        {
            // Start delays don't count down while the game is paused.
            if(MainController.isPause)
            {
                return;
            }
            if(remain > 0)
                remain -= Time.deltaTime;
        }

        public bool IsCanGenerate()
        {
            return remain <= 0;
        }
    }

    public ObstacleGeneratorPrefab[] chances;
    public float delay;

    /// <summary>
    /// Current spawn interval, shortened after each spawn.
    /// </summary>
    private float period;

    public ObstacleGeneratorFilter[] filters;

    public LimitBlock limit;

    private float remain;
    private float time;

    private Transform root;

    public void Restart()
    {
        foreach (var prefab in chances)
            prefab.Reset();
        
        remain = delay;
        period = periodStart;
        time = 0;
    }

    void Awake()
    {
        filters = GetComponents<ObstacleGeneratorFilter>();
        limit = LimitBlock.GetInstance();

        var rootBlock = FindObjectOfType<ObstacleRoot>();
        if (rootBlock == null)
        {
            var block = new GameObject();
            rootBlock = block.AddComponent<ObstacleRoot>();
            block.name = "Obstacle Root";
        }
        root = rootBlock.transform;

        var pool = FindObjectOfType<ObstaclePool>();
        if (pool == null)
        {
            var block = new GameObject();
            block.name = "Obstacle Pool";
            pool = block.AddComponent<ObstaclePool>();          
        }       

        Restart();
        Fill();
    }
    
    private void Fill()
    {
        foreach (var prefab in chances)
        {
            // Each object is created inactive, and Create treats an inactive object as free.
            prefab.pool = new DynamicObstacle[prefab.count];
            
            for (int i = 0; i < prefab.count; i++)
            {
                var obj = Instantiate(prefab.obstacle);
                obj.gameObject.SetActive(false);
                obj.name = obj.GetType().Name + ":" + obj.GetInstanceID();
                prefab.pool[i] = obj;
            }
        }
    }

    public void Refresh(float deltaTime)
    {
        UpdateTime(deltaTime);

        // Only the first child is checked, so at most one obstacle is removed per call.
        if (root.childCount > 0)
            if (root.GetChild(0).position.y > limit.Up)
            {
                var obstacle = root.GetChild(0).GetComponent<DynamicObstacle>();
                obstacle.Remove();
            }

        foreach (var prefab in chances)
            prefab.Update();
        
        // Generate runs on the same call in which the wait drops to zero; the following call
        // starts the next wait.
        if(remain <= 0)
        {
            Generate();
        }
        
    }

    private void UpdateTime(float deltaTime)
    {
        time += deltaTime;
        
        // Once the previous wait has ended, the next wait is the current period. The period then
        // shrinks by periodDiscount down to 0.75 s; with 5 and 0.025 the floor is reached after
        // 170 spawns.
        if(remain <= 0)
        {
            remain = period;            
            period -= periodDiscount;
            if (period < 0.75f)
                period = 0.75f;
        }
        
        remain -= deltaTime;
    }

    private float CalculateChance()
    {
        float chance = 0f;
        foreach (var prefab in chances)
            if(prefab.IsCanGenerate())
                chance += prefab.chance;
        // Throws when no type is eligible, e.g. while every type is still within its delay.
        if(chance <= 0)
            throw new System.Exception("No obstacles in generator");
        chance = Random.Range(0, chance);
        return chance;
    }

    private void Generate()
    {
        float chance = CalculateChance();
        // Walks the eligible types, subtracting weights as it goes. With weights 30 and 70 and a
        // roll of 45, it skips the first (45 > 30) and picks the second (15 ≤ 70).
        foreach (var it in chances)
        {
            if (!it.IsCanGenerate())
                continue;
            if (chance <= it.chance) 
            {                
                Create(it);                
                break;
            }
            chance -= it.chance;
        }        
    }

    private void Create(ObstacleGeneratorPrefab prefab)
    {
        // Takes the first inactive pooled object; when all are in use, nothing spawns this time.
        foreach (var it in prefab.pool)
        {
            if (!it.gameObject.activeSelf)
            {
                it.gameObject.SetActive(true);
                // x is random across the screen width; y is two multiplier units below limit.Down.
                it.transform.position = new Vector3(Random.Range(-ScreenUtil.Width, ScreenUtil.Width), limit.Down - 2 * limit.Multiplier, -6);
                it.transform.SetParent(root);
                it.Reset();
                // Filters run after placement so they can judge the final position.
                foreach (var filter in filters)
                    filter.apply(it);
                break;
            }
        }        
    }    
}
