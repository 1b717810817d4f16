/*
 * Spawns bursts of smoke puffs. Awake prepares ten puffs per sprite in a PoofPool. Splash places
 * five puffs 72° apart around a transform, each with a random sprite, moving from radiusStart to
 * radiusEnd. Puffs return themselves to the pool when their lifetime ends.
 */
using UnityEngine;

public class SplashMgr : MyMgr {
    public Sprite[] dymTemplates;
    public GameObject dymTemplate;
    private PoofPool dymPool;
    public void Awake() {
        this.dymPool = new PoofPool(this);
        for (int i=0; i<dymTemplates.Length; i++)
            for (int j=0; j<10; j++) {
                dymPool.prepare(i);
            }
    }

    public void Splash() {
        this.Splash(this.transform, 0.1f, 0.3f);
    }

    public void Splash(Transform transformThis, float radiusStart, float radiusEnd) {
        Vector3 transformedBase = transformThis.position;
		
		// Rounding a random 3 to 7 gives a start angle of 30° to 70°, which rotates the whole
		// ring.
		int steps = Mathf.RoundToInt(Random.Range(3f, 7f));
        float startAngle = 10f  * steps;

        for (int i=0; i<5; i++) {
            // 360/5 is integer 72; with steps 4 the angles are 40, 112, 184, 256 and 328 degrees.
            float angle = Mathf.Deg2Rad * (startAngle + i * (360/5));

            float cos = Mathf.Cos(angle);
            float sin = Mathf.Sin(angle);
            Vector3 startPosition = new Vector3(transformedBase.x, transformedBase.y, transformThis.position.z) + new Vector3(cos * radiusStart, sin * radiusStart, 0f);
            Vector3 endPosition = new Vector3(transformedBase.x, transformedBase.y, transformThis.position.z) + new Vector3(cos * radiusEnd, sin * radiusEnd, 0f);

            int which = MyMono.choose(this.dymTemplates.Length);
            SplashLogic dym = dymPool.get(which);
            // The key and pool are stored on the puff so it releases itself under the same sprite
            // key.
            dym.dymIndex = which;
            dym.pool = dymPool;
            dym.StartDym(startPosition, endPosition);
        }
        this.poof.Play();

	}

    public class PoofPool : MyPool<SplashLogic, int>
    {
        private SplashMgr spl;
        public PoofPool(SplashMgr spl) : base(20) {
            this.spl = spl;
        }
        public override SplashLogic construct(int key) {
            // Each puff is a detached copy of dymTemplate with the sprite for its key.
            GameObject obj = GameObject.Instantiate(this.spl.dymTemplate) as GameObject;
            obj.transform.parent = null;
            obj.GetComponent<SpriteRenderer>().sprite = this.spl.dymTemplates[key];
            return obj.GetComponent<SplashLogic>();
        }
    }
}
