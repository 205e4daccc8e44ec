/// <summary>
/// Drives one first-person weapon held under the camera. Each frame it reads fire input, spends
/// ammunition from both the loaded count and matching stacks in the shared inventory list, and
/// casts a ray from the camera to push, damage and mark what it hits. It also draws an ammo and
/// name label. Start builds animation clip names from gunName, then runs DoStart (idle clip and
/// ammo sync) and StartField (cached transforms, spread and recoil). Update picks a firing path by
/// GunType, and the Reload coroutine moves rounds from clipCount into ammo while ladetid blocks
/// input. The static fields are shared by every instance of this class.
/// </summary>
[System.Serializable]
public class OneWeapon : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Sets per-weapon defaults before Unity deserializes inspector values. Serialized public
    /// fields such as fireRate and damage are replaced by whatever the scene or prefab stores.
    /// Private fields such as nextPos and Velocity keep these numbers.
    /// </summary>
    public OneWeapon() {
        GunType = GunTyper.Pistol;
        fireRate = 0.2f;
        aimTime = 0.3f;
        force = 500;
        damage = 40f;
        // Style used by both OnGUI labels; the default GUIStyle has no font or colour settings of
        // its own.
        TextStyle = new UnityEngine.GUIStyle();
        spreadMultiplier = 1f;
        // nextPos and nextPos2 keep these values unless Start replaces them with aimEndPosX and
        // aimEndPosY for a melee weapon.
        nextPos = 0.3f;
        nextPos2 = -0.25f;
        Velocity = 0.4f;
        Velocity1 = 0.4f;
        Velocity2 = 0.4f;
        // Start overwrites bobbingAmount with 0.02 and midpoint with aimStartPosY, so these two
        // constructor values last only until Start runs.
        bobbingSpeed = 0.18f;
        bobbingAmount = 0.1f;
        midpoint = 2f;
    }
    /// <summary>
    /// Chooses both the firing path in Update and the inventory item name ammo is counted from.
    /// Hagle uses "Shotgun Shell", Rocket uses "Rocket", Sniper uses "Sniper Bullet" and any other
    /// non-melee type uses "Bullet". Melee uses no ammo at all.
    /// </summary>
    public GunTyper GunType;
    [System.NonSerialized]
    public static bool bytte;
    [System.NonSerialized]
    public static int nextField = 65;
    [System.NonSerialized]
    public static float newField = 65;
    [System.NonSerialized]
    public static bool canShoot = true;
    [System.NonSerialized]
    public static UnityEngine.Transform Gun;
    [System.NonSerialized]
    public static bool ladetid;
    [System.NonSerialized]
    public static float shotSpread;
    [System.NonSerialized]
    public static float staticSpread;
    [System.NonSerialized]
    public static bool changeTime;
    [System.NonSerialized]
    public static bool AimOn;
    [System.NonSerialized]
    public static bool aiming;
    [System.NonSerialized]
    public static float bytteLenght;
    [System.NonSerialized]
    public static bool start;
    /// <summary>
    /// Returns a world-space shot direction. Each of vx and vy is uniform in [-shotSpread,
    /// shotSpread], because 1 - 2 * Random.value lies in [-1, 1], and vz is fixed at 1. For
    /// example, shotSpread 0.12 gives at most about 6.8 degrees of deviation on each axis. The
    /// vector is not normalised, so force * direction is slightly stronger than force. The values
    /// stay in vx, vy and vz, which callers then use to tilt the fake bullet, so this must be
    /// called first.
    /// </summary>
    public virtual UnityEngine.Vector3 SprayDirection() {
        vx = (1 - 2 * UnityEngine.Random.value) * shotSpread;
        vy = (1 - 2 * UnityEngine.Random.value) * shotSpread;
        vz = 1f;
        return mainCam.TransformDirection(new UnityEngine.Vector3(vx, vy, vz));
    }
    /// <summary>
    /// When set, Start derives fireRate from the pump clip, and each shotgun discharge plays that
    /// clip.
    /// </summary>
    public bool pumpe;
    public string gunName;
    /// <summary>
    /// Reserve rounds outside the loaded count. It is computed as inventory stack minus ammo,
    /// because the stack still includes the rounds already loaded (every shot lowers both).
    /// </summary>
    public int clipCount;
    /// <summary>
    /// Capacity that Reload fills ammo up to.
    /// </summary>
    public int maxammo;
    /// <summary>
    /// Rounds currently loaded. Each shot lowers it by one, and an empty value with clipCount above
    /// zero triggers Reload instead of a shot.
    /// </summary>
    public int ammo;
    /// <summary>
    /// Minimum seconds between shots: each firing path sets nextFire to Time.time + fireRate.
    /// </summary>
    public float fireRate;
    /// <summary>
    /// Number of HagleShoot rays per shotgun discharge. Only one shell is spent however many rays
    /// there are.
    /// </summary>
    public int hagleSkudd;
    public float aimStartPosX;
    public float aimStartPosY;
    public float aimEndPosX;
    public float aimEndPosY;
    public float aimTime;
    /// <summary>
    /// Magnitude of the force applied at the hit point along the shot direction.
    /// </summary>
    public int force;
    public float damage;
    public UnityEngine.AudioClip gunSound;
    public UnityEngine.AudioClip reloadSound;
    /// <summary>
    /// Recoil before level reduction; Rekyl is computed as maksRekyl minus rekylLevel / 100 of it.
    /// </summary>
    public float maksRekyl;
    public UnityEngine.GUIStyle TextStyle;
    public UnityEngine.GameObject bulletHole;
    public UnityEngine.Transform fakeBullet;
    /// <summary>
    /// Magnitude of the single AddForce call along the spawned rocket's forward axis.
    /// </summary>
    public float rocketSpeed;
    public UnityEngine.GameObject rocketPrefab;
    /// <summary>
    /// Scales the base spread of 0.12 in StartField and HipFireLevelUp.
    /// </summary>
    public float spreadMultiplier;
    public float Spread;
    /// <summary>
    /// Taken in Start from the object tagged "Player". If that object or its Inventory component is
    /// missing, OnGUI and Update fail.
    /// </summary>
    private Inventory Inventory;
    /// <summary>
    /// Level-reduced recoil; SRekyl randomises around it by plus or minus one fifth.
    /// </summary>
    private float Rekyl;
    /// <summary>
    /// Clip names for the state fields below are built in Start as gunName plus a fixed suffix, so
    /// the Animation component must hold clips named that way.
    /// </summary>
    private string pumpeAni;
    private string sverdAngrep;
    private string stilleAni;
    private string ladeAni;
    private string bytteAni;
    /// <summary>
    /// Child named "Shoot", found in StartField; fake bullets and rockets spawn at its position and
    /// rotation.
    /// </summary>
    private UnityEngine.Transform launch;
    /// <summary>
    /// Emitter on the "Shoot" child. StartField turns continuous emission off so it only bursts
    /// through Emit() when a shot is fired.
    /// </summary>
    private UnityEngine.ParticleEmitter shootEffect;
    private float CalRekyl;
    /// <summary>
    /// Set to 1.3 times Spread for non-Hagle guns and equal to Spread for Hagle.
    /// </summary>
    private float maxSpread;
    private UnityEngine.GameObject SniperGUI;
    /// <summary>
    /// Parent of the camera, where the PlayerLevels component receiving hit callbacks is looked up.
    /// </summary>
    private UnityEngine.Transform FPS;
    /// <summary>
    /// Parent of this weapon. It is the ray origin and the frame SprayDirection turns its local
    /// vector through.
    /// </summary>
    private UnityEngine.Transform mainCam;
    private UnityEngine.Camera cam;
    private float vx;
    private float vy;
    private float vz;
    /// <summary>
    /// Time stamp; Update only fires once Time.time has passed it.
    /// </summary>
    private float nextFire;
    private float nextPos;
    private float nextPos2;
    private float Velocity;
    private float Velocity1;
    private float Velocity2;
    private UnityEngine.Camera kameraField;
    private int ammoleft;
    private int ladeammo;
    private float yVelocity;
    private float timer;
    public float bobbingSpeed;
    public float bobbingAmount;
    public float midpoint;
    /// <summary>
    /// Recomputes clipCount after the inventory changes. It finds the first item named for this
    /// GunType and sets reserve = stacks - ammo. For example, 30 bullets with 8 loaded gives
    /// clipCount 22. If the stack is smaller than the loaded count (5 vs 8), loaded ammo drops to
    /// 0, all 5 become reserve, and Reload starts. Reload also starts whenever ammo was already 0.
    /// If no item matches, nothing changes. Melee weapons are skipped entirely.
    /// </summary>
    public virtual void AddAmmo() {
        // The else-if chain binds to the inner if, so the melee check guards every branch below.
        if (GunType != GunTyper.Melee) if (GunType == GunTyper.Hagle) {
            // Items are read through late-bound "name" and "stacks" properties, and the return
            // ends the scan at the first matching item.
            for (int si = 0; si < global::Inventory.InvItems.length; si++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "name"), "Shotgun Shell")) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"), ammo), 0))) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"), ammo));
                    if (ammo == 0) StartCoroutine_Auto(Reload());
                    return;
                }
                ammo = 0;
                clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"));
                StartCoroutine_Auto(Reload());
                return;
            }
        } else if (GunType == GunTyper.Rocket) {
            for (int rk = 0; rk < global::Inventory.InvItems.length; rk++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "name"), "Rocket")) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"), ammo), 0))) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"), ammo));
                    if (ammo == 0) StartCoroutine_Auto(Reload());
                    return;
                }
                ammo = 0;
                clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"));
                StartCoroutine_Auto(Reload());
                return;
            }
        } else if (GunType == GunTyper.Sniper) {
            for (int wi = 0; wi < global::Inventory.InvItems.length; wi++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "name"), "Sniper Bullet")) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"), ammo), 0))) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"), ammo));
                    if (ammo == 0) StartCoroutine_Auto(Reload());
                    return;
                }
                ammo = 0;
                clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"));
                StartCoroutine_Auto(Reload());
                return;
            }
        } else {
            // Uses break rather than return, with the same effect because nothing follows the
            // loop.
            for (int i = 0; i < global::Inventory.InvItems.length; i++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "name"), "Bullet")) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"), ammo), 0))) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"), ammo));
                    if (ammo == 0) StartCoroutine_Auto(Reload());
                    break;
                }
                ammo = 0;
                clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"));
                StartCoroutine_Auto(Reload());
                break;
            }
        }
    }
    /// <summary>
    /// Does the same clipCount calculation as AddAmmo without starting Reload, and only when some
    /// ammo is already loaded. Unlike AddAmmo, it empties the weapon when no matching item exists.
    /// When ammo is 0, DoStart handles the refill after the idle clip.
    /// </summary>
    public virtual void FindAmmo() {
        if (GunType != GunTyper.Melee && ammo > 0) {
            if (GunType == GunTyper.Hagle) {
                for (int si = 0; si < global::Inventory.InvItems.length; si++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "name"), "Shotgun Shell")) {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"), ammo), 0))) {
                        clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"), ammo));
                        return;
                    }
                    ammo = 0;
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"));
                    return;
                }
            } else if (GunType == GunTyper.Rocket) {
                for (int rk = 0; rk < global::Inventory.InvItems.length; rk++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "name"), "Rocket")) {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"), ammo), 0))) {
                        clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"), ammo));
                        return;
                    }
                    ammo = 0;
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"));
                    return;
                }
            } else if (GunType == GunTyper.Sniper) {
                for (int wi = 0; wi < global::Inventory.InvItems.length; wi++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "name"), "Sniper Bullet")) {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"), ammo), 0))) {
                        clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"), ammo));
                        return;
                    }
                    ammo = 0;
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"));
                    return;
                }
            } else {
                for (int i = 0; i < global::Inventory.InvItems.length; i++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "name"), "Bullet")) {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"), ammo), 0))) {
                        clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"), ammo));
                        return;
                    }
                    ammo = 0;
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"));
                    return;
                }
            }
            // Reached only when the scan found no matching item: with no stack left in the
            // inventory, both counts drop to zero.
            ammo = 0;
            clipCount = 0;
        }
    }
    /// <summary>
    /// Coroutine started from Start. It clears canShoot and plays the idle clip, synchronising ammo
    /// through FindAmmo first. After the clip's length it re-enables firing. If nothing is loaded,
    /// it treats the whole matching stack as reserve and starts Reload. If the inventory has no
    /// matching item, both counts are zeroed.
    /// </summary>
    public virtual System.Collections.IEnumerator DoStart() {
        canShoot = false;
        animation.Play(stilleAni);
        FindAmmo();
        // Waits exactly the idle clip's length, which must exist under gunName + "Stille".
        yield return new UnityEngine.WaitForSeconds(animation[stilleAni].length);
        start = false;
        canShoot = true;
        if (GunType != GunTyper.Melee && ammo == 0) {
            if (GunType == GunTyper.Hagle) {
                for (int si = 0; si < global::Inventory.InvItems.length; si++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "name"), "Shotgun Shell")) {
                    // With ammo at 0 the full stack is reserve; for example, 24 rounds in the
                    // inventory gives clipCount 24, and Reload then loads up to maxammo.
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[si], "stacks"));
                    StartCoroutine_Auto(Reload());
                    yield break;
                }
            } else if (GunType == GunTyper.Rocket) {
                for (int rk = 0; rk < global::Inventory.InvItems.length; rk++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "name"), "Rocket")) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[rk], "stacks"));
                    StartCoroutine_Auto(Reload());
                    yield break;
                }
            } else if (GunType == GunTyper.Sniper) {
                for (int wi = 0; wi < global::Inventory.InvItems.length; wi++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "name"), "Sniper Bullet")) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[wi], "stacks"));
                    StartCoroutine_Auto(Reload());
                    yield break;
                }
            } else {
                for (int i = 0; i < global::Inventory.InvItems.length; i++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "name"), "Bullet")) {
                    clipCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(global::Inventory.InvItems[i], "stacks"));
                    StartCoroutine_Auto(Reload());
                    yield break;
                }
            }
            // Reached only when no matching item exists.
            ammo = 0;
            clipCount = 0;
        }
    }
    /// <summary>
    /// Builds clip names from gunName ("Stille", "Reload", "Bytte", plus "Attack" for melee and
    /// "Pumpe" when pumpe is set). bytteAni and pumpeAni are read at once, so those clips must
    /// exist before this runs.
    /// </summary>
    public virtual void Start() {
        Inventory = (Inventory)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent("Inventory");
        // Overrides the inspector value; the bobbing fields are set here but not read by the shown
        // methods.
        bobbingAmount = 0.02f;
        midpoint = aimStartPosY;
        start = true;
        stilleAni = Boo.Lang.Runtime.RuntimeServices.op_Addition(gunName, "Stille");
        ladeAni = Boo.Lang.Runtime.RuntimeServices.op_Addition(gunName, "Reload");
        bytteAni = Boo.Lang.Runtime.RuntimeServices.op_Addition(gunName, "Bytte");
        if (GunType == GunTyper.Melee) {
            nextPos = aimEndPosX;
            nextPos2 = aimEndPosY;
            sverdAngrep = Boo.Lang.Runtime.RuntimeServices.op_Addition(gunName, "Attack");
        }
        bytteLenght = animation[bytteAni].length;
        if (pumpe) {
            pumpeAni = Boo.Lang.Runtime.RuntimeServices.op_Addition(gunName, "Pumpe");
            // Ties the shot interval to the pump clip: for example, a 0.8 s clip gives fireRate
            // 0.85 s, replacing any inspector value.
            fireRate = animation[pumpeAni].length + 0.05f;
        }
        // DoStart runs synchronously up to its first yield, so canShoot is false when StartField
        // runs. StartField then sets it true, and DoStart sets it true again after the idle clip.
        StartCoroutine_Auto(DoStart());
        StartField();
    }
    /// <summary>
    /// Sets spread, recoil and cached references, and resets shared static state. For a non-Hagle,
    /// non-melee gun at hip-fire level 0 with spreadMultiplier 1.5, Spread is 0.18 and maxSpread
    /// 0.234. It expects the hierarchy weapon → camera → player root, and for non-melee weapons a
    /// "Shoot" child carrying a ParticleEmitter. HipFireLevelUp and RekylLevelUp repeat the spread
    /// and recoil formulas later.
    /// </summary>
    public virtual void StartField() {
        if (GunType != GunTyper.Hagle && GunType != GunTyper.Melee) {
            Spread = (0.12f - PlayerLevels.hipFireLevel / 1000) * spreadMultiplier;
            maxSpread = Spread * 1.3f;
        }
        else if (GunType == GunTyper.Hagle || GunType != GunTyper.Melee) {
            Spread = 0.12f * spreadMultiplier;
            maxSpread = Spread;
        }
        Rekyl = maksRekyl - PlayerLevels.rekylLevel / 100 * maksRekyl;
        SniperGUI = UnityEngine.GameObject.Find("SniperAim");
        // Delays the first shot by one fireRate after initialisation.
        nextFire = UnityEngine.Time.time + fireRate;
        canShoot = true;
        Gun = transform;
        // Assumes the weapon is a direct child of the camera transform, and that the camera has a
        // parent of its own.
        mainCam = transform.parent;
        FPS = mainCam.transform.parent;
        newField = 65;
        ladetid = false;
        kameraField = (UnityEngine.Camera)mainCam.GetComponent(typeof(UnityEngine.Camera));
        // Both are static, so the weapon that initialises last sets the spread every instance's
        // SprayDirection uses.
        staticSpread = Spread;
        shotSpread = Spread;
        if (GunType != GunTyper.Melee) {
            UnityEngine.Transform child;
            // Walks the direct children. If several are named "Shoot", the last one found is kept.
            System.Collections.IEnumerator children = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
            while (children.MoveNext()) {
                object current = children.Current;
                if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
                child = (UnityEngine.Transform)current;
                if (child.name == "Shoot") {
                    launch = child;
                    UnityScript.Lang.UnityRuntimeServices.Update(children, child);
                    shootEffect = (UnityEngine.ParticleEmitter)child.GetComponent(typeof(UnityEngine.ParticleEmitter));
                    UnityScript.Lang.UnityRuntimeServices.Update(children, child);
                }
            }
            // Needs shootEffect to have been found in the loop above; without a "Shoot" child
            // carrying an emitter, this line throws.
            shootEffect.emit = false;
        }
    }
    /// <summary>
    /// Draws a windowed box near the bottom-left while the weapon is active and the inventory is
    /// closed. Its top is Screen.height minus Screen.height / 15, so a 1080-pixel screen places it
    /// at y 1008, 200 by 38 pixels. Non-melee weapons show "ammo / clipCount" before the name.
    /// </summary>
    public virtual void OnGUI() {
        if (gameObject.active == true && Inventory.InventoryOn == false) {
            UnityEngine.GUI.depth = 10;
            UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(10, UnityEngine.Screen.height - UnityEngine.Screen.height / 15, 200, 38), UnityEngine.GUI.skin.window);
            UnityEngine.GUILayout.BeginHorizontal();
            if (GunType != GunTyper.Melee) UnityEngine.GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("", ammo), " / "), clipCount), TextStyle);
            UnityEngine.GUILayout.Space(10);
            UnityEngine.GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition("", gunName), TextStyle);
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndArea();
        }
    }
    /// <summary>
    /// Handles firing and weapon-switch requests, skipped while paused, while the inventory is open
    /// or during a reload.
    /// </summary>
    public virtual void Update() {
        if (gameObject.active && !Pausee.PauseOn && !Inventory.InventoryOn && !ladetid) {
            // Auto weapons fire while Fire1 is held; every other type needs a fresh press. Both
            // also require canShoot and an expired nextFire.
            if ((GunType == GunTyper.Auto ? UnityEngine.Input.GetButton("Fire1") : UnityEngine.Input.GetButtonDown("Fire1")) && canShoot && UnityEngine.Time.time > nextFire) {
                if (GunType == GunTyper.Melee) MeeleShoot();
                else if (GunType == GunTyper.Rocket) RocketShoot();
                else if (GunType != GunTyper.Hagle) Shoot();
                else if (ammo <= 0 && clipCount > 0) StartCoroutine("Reload");
                else if (ammo > 0) {
                    // One shell for the whole spread; HagleShoot counts at most one hit against the count from before the shot.
                    Inventory.bulletsShot++;
                    // The loaded count and the matching inventory stacks drop together, and an
                    // item whose stack reaches zero is removed from the list.
                    ammo--;
                    for (int si = 0; si < Inventory.InvItems.length; si++) if (((Item)Inventory.InvItems[si]).name == "Shotgun Shell" && ((Item)Inventory.InvItems[si]).stacks >= 1) {
                        ((Item)Inventory.InvItems[si]).stacks--;
                        if (((Item)Inventory.InvItems[si]).stacks == 0) Inventory.InvItems.RemoveAt(si);
                    }
                    int hitsBefore = Inventory.bulletsHit;
                    // Each call draws its own random direction from SprayDirection and resets
                    // nextFire, so the spread comes from repeated calls.
                    for (int i = 0; i < hagleSkudd; i++) HagleShoot(hitsBefore);
                    if (pumpe) Pumpe();
                }
            }
            // Switch request raised by ChangeWeapon. It plays the switch clip and blocks firing;
            // canShoot is not re-enabled here.
            if (bytte) {
                animation.Play(bytteAni);
                canShoot = false;
                bytte = false;
            }
        }
    }
    /// <summary>
    /// Plays the pump clip. When pumpe is set, Start made fireRate this clip's length plus 0.05 s,
    /// so the next shot waits for it.
    /// </summary>
    public virtual void Pumpe() {
        animation.Play(pumpeAni);
    }
    /// <summary>
    /// Fires one shotgun ray of up to 70 units from the camera. The fake bullet it spawns is visual
    /// only: it is tilted by angles scaled from vx and vy and pushed once with 12000 force, while
    /// hits come from the raycast alone. Geometry, Door and Item targets get a bullet hole.
    /// Enemy-type tags take damage and a blood spark, and anything else gets a normal spark.
    /// </summary>
    public virtual void HagleShoot(int bulletsHit) {
        UnityEngine.Vector3 direction = SprayDirection();
        nextFire = UnityEngine.Time.time + fireRate;
        UnityEngine.Transform createdFakeBullet = (UnityEngine.Transform)UnityEngine.Object.Instantiate(fakeBullet, launch.position, launch.rotation);
        createdFakeBullet.transform.Rotate(vx * 70, vy * 70, vz * 70);
        createdFakeBullet.rigidbody.AddForce(createdFakeBullet.transform.forward * 12000);
        UnityEngine.RaycastHit objectHit = new UnityEngine.RaycastHit();
        if (UnityEngine.Physics.Raycast(mainCam.position, direction, out objectHit, 70)) {
            if ((bool)objectHit.rigidbody) objectHit.rigidbody.AddForceAtPosition(force * direction, objectHit.point);
            // The hole is parented to the hit object so it moves and is destroyed with it.
            if (objectHit.transform.tag == "Geometry" || objectHit.transform.tag == "Door" || objectHit.transform.tag == "Item") {
                UnityEngine.Quaternion rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal);
                UnityEngine.GameObject createdHole = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bulletHole, objectHit.point, rotation);
                createdHole.transform.parent = objectHit.transform;
            }
            if (objectHit.collider.gameObject.tag == "Enemy" || objectHit.collider.gameObject.tag == "NPCEnemy" || objectHit.collider.gameObject.tag == "Talk" || objectHit.collider.gameObject.tag == "Shop" || objectHit.collider.gameObject.tag == "Turret") {
                // With hitsBefore at 10, the first pellet that hits raises the count to 11; later
                // pellets compare 10 against 11 and add nothing.
                if (bulletsHit >= Inventory.bulletsHit) Inventory.bulletsHit++;
                if (objectHit.collider.gameObject.tag != "Turret") ((PlayerLevels)FPS.GetComponent(typeof(PlayerLevels))).Rekyl();
                // Every pellet that lands applies full damage. With the default 40 damage, eight
                // pellets all hitting deliver 320. Targets without an ApplyDamage receiver are
                // ignored.
                objectHit.transform.BroadcastMessage("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
                // The spark prefab is loaded by path from Resources on each hit and burst once
                // through its ParticleEmitter.
                UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/BloodSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
            }
            else {
                UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/NormalSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
            }
        }
    }
    /// <summary>
    /// Launches a physics rocket rather than casting a ray. It returns with both counts empty,
    /// reloads when only the loaded count is empty, and otherwise spends one round from ammo and
    /// from the "Rocket" stacks. No damage or hit counting happens in this method.
    /// </summary>
    public virtual void RocketShoot() {
        if (ammo <= 0 && clipCount <= 0) return;
        if (ammo <= 0 && clipCount > 0) StartCoroutine("Reload");
        else {
            audio.clip = gunSound;
            audio.Play();
            Inventory.bulletsShot++;
            ammo--;
            for (int i = 0; i < Inventory.InvItems.length; i++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "name"), "Rocket") && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "stacks"), 1))) {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(Inventory.InvItems[i], "stacks", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "stacks"), 1));
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[i], "stacks"), 0)) Inventory.InvItems.RemoveAt(i);
            }
            nextFire = UnityEngine.Time.time + fireRate;
            UnityEngine.GameObject createdRocket = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(rocketPrefab, launch.position, launch.rotation);
            // A single AddForce call of rocketSpeed along the launch point's forward axis gives
            // the rocket its speed.
            createdRocket.rigidbody.AddForce(createdRocket.transform.forward * rocketSpeed);
            shootEffect.Emit();
            StartCoroutine_Auto(SRekyl());
        }
    }
    /// <summary>
    /// Melee hit with no ammo. It casts a 3-unit ray along SprayDirection, so the shared shotSpread
    /// also scatters swings. gunName "Axe" on the active terrain may call DoCut on ChopDownTree,
    /// and "Pickaxe" on an "Ore" object swaps the ore for a pickup. After that, every hit also gets
    /// the generic push, damage and spark.
    /// </summary>
    public virtual void MeeleShoot() {
        audio.Play();
        animation.Play(sverdAngrep);
        nextFire = UnityEngine.Time.time + fireRate;
        UnityEngine.Vector3 direction = SprayDirection();
        UnityEngine.RaycastHit objectHit = new UnityEngine.RaycastHit();
        if (UnityEngine.Physics.Raycast(mainCam.position, direction, out objectHit, 3)) {
            UnityEngine.Terrain terrain = UnityEngine.Terrain.activeTerrain;
            // Checks the terrain for null before reading its name; a hit on anything other than
            // the terrain collider skips tree cutting.
            if (gunName == "Axe" && terrain != null && objectHit.collider.name == UnityEngine.Terrain.activeTerrain.name) {
                float terrainY = UnityEngine.Terrain.activeTerrain.SampleHeight(objectHit.point) + UnityEngine.Terrain.activeTerrain.transform.position.y;
                UnityEngine.MonoBehaviour.print(terrainY);
                UnityEngine.MonoBehaviour.print(objectHit.point.y);
                // Cuts only when the hit point sits at least 0.01 above the sampled ground height.
                // For example, ground at 12.30 gives a threshold of 12.31, so a hit at y 13.5
                // calls DoCut and one at 12.30 does not.
                if (!(objectHit.point.y < terrainY + 0.01f)) ((ChopDownTree)UnityEngine.GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ChopDownTree))).DoCut(objectHit.point);
            }
            else if (gunName == "Pickaxe" && objectHit.collider.tag == "Ore") {
                UnityEngine.Vector3 point = objectHit.transform.position;
                string name = objectHit.transform.name;
                int testin = 1;
                if (objectHit.transform.childCount > 0) {
                    // A child's name is parsed as the stack count and its position becomes the
                    // spawn point; without children, one item spawns at the ore's own position.
                    testin = UnityScript.Lang.UnityBuiltins.parseInt(objectHit.transform.GetChild(0).transform.name);
                    point = objectHit.transform.GetChild(0).transform.position;
                }
                else testin = 1;
                // Destroy takes effect only at the end of the frame, so objectHit.transform
                // remains usable for the push, damage and spark code below.
                UnityEngine.Object.Destroy(objectHit.transform.gameObject);
                UnityEngine.MonoBehaviour.print(name);
                // Loads "Prefabs/" + the ore's name + " ore" from Resources; for example, an ore
                // named "Iron" loads "Prefabs/Iron ore", which must exist and carry a OneObject
                // component.
                UnityEngine.Object placeHolderPrefab = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Prefabs/", name), " ore")), point, UnityEngine.Quaternion.identity);
                int stackCount = testin;
                object oreObject = UnityScript.Lang.UnityRuntimeServices.Invoke(placeHolderPrefab, "GetComponent", new object[] { typeof(OneObject) }, typeof(UnityEngine.MonoBehaviour));
                object fakeItem = UnityScript.Lang.UnityRuntimeServices.GetProperty(oreObject, "fakeItem");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(fakeItem, "stacks", stackCount);
                // Writes the modified fakeItem back into the component's field, so the new stack
                // count holds even if fakeItem is a value type.
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(oreObject, "fakeItem", fakeItem) });
            }
            if ((bool)objectHit.rigidbody) objectHit.rigidbody.AddForceAtPosition(force * direction, objectHit.point);
            // Melee hits apply damage and a blood spark, but unlike guns they neither count toward
            // bulletsHit nor call PlayerLevels.
            if (objectHit.collider.gameObject.tag == "Enemy" || objectHit.collider.gameObject.tag == "NPCEnemy" || objectHit.collider.gameObject.tag == "Talk" || objectHit.collider.gameObject.tag == "Shop" || objectHit.collider.gameObject.tag == "Turret") {
                objectHit.transform.BroadcastMessage("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/BloodSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
            }
            else {
                UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/NormalSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
            }
        }
    }
    /// <summary>
    /// Fires one hitscan bullet of up to 1000 units. It returns with both counts empty, reloads
    /// when only the loaded count is empty, and otherwise spends one round from ammo and from the
    /// "Sniper Bullet" or "Bullet" stacks. It plays sound and muzzle particles, spawns a visual
    /// fake bullet, resolves the hit and starts recoil. A Geometry, Door or Item hit gets a hole
    /// and damage but no hit count. Enemy-type tags, which here include "Rocket", count a hit, take
    /// damage and, unless the tag is Turret, notify PlayerLevels.
    /// </summary>
    public virtual void Shoot() {
        if (ammo <= 0 && clipCount <= 0) return;
        if (ammo <= 0 && clipCount > 0) StartCoroutine("Reload");
        else {
            // The clip is assigned here but played only after the inventory update below.
            audio.clip = gunSound;
            Inventory.bulletsShot++;
            ammo--;
            if (GunType == GunTyper.Sniper) {
                int si = 0;
                for (; si < Inventory.InvItems.length; si++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[si], "name"), "Sniper Bullet") && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[si], "stacks"), 1))) {
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(Inventory.InvItems[si], "stacks", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[si], "stacks"), 1));
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[si], "stacks"), 0)) Inventory.InvItems.RemoveAt(si);
                }
            }
            else {
                int bi = 0;
                for (; bi < Inventory.InvItems.length; bi++) if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[bi], "name"), "Bullet") && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[bi], "stacks"), 1))) {
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(Inventory.InvItems[bi], "stacks", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[bi], "stacks"), 1));
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(Inventory.InvItems[bi], "stacks"), 0)) Inventory.InvItems.RemoveAt(bi);
                }
            }
            audio.Play();
            shootEffect.Emit();
            nextFire = UnityEngine.Time.time + fireRate;
            UnityEngine.Vector3 direction = SprayDirection();
            UnityEngine.Transform createdFakeBullet = (UnityEngine.Transform)UnityEngine.Object.Instantiate(fakeBullet, launch.position, launch.rotation);
            createdFakeBullet.transform.Rotate(vx * 70, vy * 70, vz * 70);
            createdFakeBullet.rigidbody.AddForce(createdFakeBullet.transform.forward * 12000);
            UnityEngine.RaycastHit objectHit = new UnityEngine.RaycastHit();
            if (UnityEngine.Physics.Raycast(mainCam.position, direction, out objectHit, 1000)) {
                if ((bool)objectHit.rigidbody) objectHit.rigidbody.AddForceAtPosition(force * direction, objectHit.point);
                if (objectHit.transform.tag == "Geometry" || objectHit.transform.tag == "Door" || objectHit.transform.tag == "Item") {
                    UnityEngine.Quaternion rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal);
                    UnityEngine.GameObject createdHole = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bulletHole, objectHit.point, rotation);
                    createdHole.transform.parent = objectHit.transform;
                    objectHit.transform.BroadcastMessage("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                else if (objectHit.collider.gameObject.tag == "Enemy" || objectHit.collider.gameObject.tag == "NPCEnemy" || objectHit.collider.gameObject.tag == "Talk" || objectHit.collider.gameObject.tag == "Shop" || objectHit.collider.gameObject.tag == "Turret" || objectHit.collider.gameObject.tag == "Rocket") {
                    Inventory.bulletsHit++;
                    objectHit.transform.BroadcastMessage("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    if (objectHit.collider.gameObject.tag != "Turret") {
                        ((PlayerLevels)FPS.GetComponent(typeof(PlayerLevels))).Rekyl();
                        // HipFire is reported only when the shot had spread, so a zero shotSpread
                        // skips it.
                        if (shotSpread != 0) ((PlayerLevels)FPS.GetComponent(typeof(PlayerLevels))).HipFire();
                    }
                    UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/BloodSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
                }
                else {
                    UnityEngine.Object createdSpark = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/GunParticles/NormalSpark"), objectHit.point, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, objectHit.normal));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.Invoke(createdSpark, "GetComponent", new object[] { typeof(UnityEngine.ParticleEmitter) }), "Emit", new object[0], typeof(UnityEngine.MonoBehaviour));
                }
            }
            // Recoil is applied only after a round is actually fired, never on the reload branch.
            StartCoroutine_Auto(SRekyl());
        }
    }
    /// <summary>
    /// Coroutine that refills the loaded count from reserve after the reload clip. It exits at once
    /// when clipCount is 0, and otherwise sets ladetid and clears AimOn for the clip's length. Then
    /// one of two exclusive transfers runs. With ammo 3, clipCount 20 and maxammo 12, the first
    /// moves 9, leaving ammo 12 and clipCount 11. With ammo 3 and clipCount 5, the second moves all
    /// 5, leaving ammo 8 and clipCount 0.
    /// </summary>
    public virtual System.Collections.IEnumerator Reload() {
        if (ammo == 0 && clipCount == 0) yield break;
        if (clipCount == 0) yield break;
        ladetid = true;
        AimOn = false;
        animation.Play(ladeAni);
        audio.PlayOneShot(reloadSound);
        yield return new UnityEngine.WaitForSeconds(animation[ladeAni].length);
        if (ammo < maxammo && ammo + clipCount >= maxammo) {
            ammoleft = maxammo - ammo;
            clipCount -= ammoleft;
            ammo += ammoleft;
        }
        // Cannot follow the first branch, which leaves ammo at maxammo and so fails ammo +
        // clipCount < maxammo. When ammo already meets maxammo, neither branch changes anything.
        if (clipCount < maxammo && ammo + clipCount < maxammo) {
            ammoleft = clipCount;
            clipCount -= ammoleft;
            ammo += ammoleft;
        }
        ladetid = false;
    }
    /// <summary>
    /// Only raises the shared flag; the clip and the canShoot change happen in the next Update of
    /// an active instance.
    /// </summary>
    public static void ChangeWeapon() {
        bytte = true;
    }
    /// <summary>
    /// Recomputes spread after a hip-fire level change with the same formula as StartField, but for
    /// every type except Hagle. Only Spread and maxSpread change: shotSpread, which SprayDirection
    /// reads, keeps its value until StartField runs again.
    /// </summary>
    public virtual void HipFireLevelUp() {
        if (GunType != GunTyper.Hagle) {
            Spread = (0.12f - PlayerLevels.hipFireLevel / 1000) * spreadMultiplier;
            maxSpread = Spread * 1.3f;
        }
    }
    /// <summary>
    /// Same recoil formula as StartField, re-run after a recoil level change.
    /// </summary>
    public virtual void RekylLevelUp() {
        Rekyl = maksRekyl - PlayerLevels.rekylLevel / 100 * maksRekyl;
    }
    /// <summary>
    /// Kicks the view once through MouseLook.offsetY for 0.05 s, then returns it to 0. The value is
    /// drawn from [0.8, 1.2] times Rekyl, so Rekyl 2 gives between 1.6 and 2.4.
    /// </summary>
    public virtual System.Collections.IEnumerator SRekyl() {
        CalRekyl = UnityEngine.Random.Range(Rekyl - Rekyl / 5, Rekyl + Rekyl / 5);
        MouseLook.offsetY = CalRekyl;
        yield return new UnityEngine.WaitForSeconds(.05f);
        MouseLook.offsetY = 0;
    }
    public virtual void Main() {
    }
}
