/*
 * Fires an enemy weapon at its target in bursts, either as a linecast hit or as a spawned arrow,
 * and applies damage according to the layer that was hit. Update keeps calling Fire while a burst
 * is unfinished. Fire checks ammo, reloading and the fire-rate cooldown, and FireOneShot rolls the
 * damage, offsets the aim and sends the shot to RaycastShot or FireArrow. Only shots that connect
 * count toward the burst and arm the muzzle flash, which LateUpdate shows until flashTime passes.
 * Once a burst ends, Update stops firing until a public Fire call lands a shot and clears
 * finishShooting.
 */
using UnityEngine;

public class EnemyWeapon : BaseEnemyWeapon {
    #region UpdateELements
    void Start () {
        if (particleEmitter) {
            particleEmitter.emit = false;
        }

        bullets = maxBullets;
        // Makes the first fireTimer read Time.time + 2 × fireRate, so the cooldown has already
        // elapsed when the enemy spawns; for example fireRate 0.5 at time 0 gives a timer of 1.0.
        fireCoolDown = -fireRate * 2;

        // Base damage is scaled by the difficulty multiplier only when the manager exists.
        if (DynamicDifficultyManager.Instance)
            currentDamage = damage * DynamicDifficultyManager.Instance.GetDifficulty();
        else
            currentDamage = damage;
    }

    void Update () {
        // Seconds since the last shot attempt; Fire, LateUpdate and the cooldown check all read
        // this.
        fireTimer = Time.time - fireCoolDown;

        if (fireTimer >= fireRate) {
            shooting = false;
        }

        // A burst is burstShots plus a random extra. The extra is rolled after the first Fire call
        // of a burst, so that first check still uses the previous burst's roll.
        if (!finishShooting && shotsFired < burstShots + randShotsAmt) {
            Fire();

            if (!randBurstState) {
                randShotsAmt = Random.Range(0, randomShots);
                randBurstState = true;
            }

        } else {
            // Clears the counters so a later burst starts from zero shots and rolls a new random
            // extra.
            finishShooting = true;
            shotsFired = 0;
            randBurstState = false;
        }
    }
    #region EffectFlashLate
    void LateUpdate () {
        if (!muzzleFlash) { return; }

        // The flash turns on only once per armed shot and turns off as soon as fireTimer passes
        // flashTime.
        if (fireTimer > flashTime) {
            muzzleFlash.enabled = false;
        } else {
            if (mFlashState) {
                muzzleFlash.enabled = true;
                mFlashState = false;
            }
        }
    }
    #endregion

    #endregion
    public void Fire () {
        if (bullets == 0) {
            return;
        }

        if (reloading) {
            shooting = false;
            return;
        }

        // While the cooldown runs, this only clears shooting once fireTimer reaches fireRate, so
        // the actual shot happens on a later call.
        if (shooting) {
            shooting = fireTimer < fireRate;
            return;
        }

        FireOneShot();
        // The cooldown restarts even when FireOneShot returned early on a miss. A miss therefore
        // costs time but does not count toward shotsFired, and a burst lasts until enough shots
        // actually connect.
        fireCoolDown = Time.time;
        shooting = true;
        finishShooting = false;
    }

    #region FireMethod
    void FireOneShot () {
        // Damage falls between currentDamage and twice that value; for example, 10 gives a roll
        // from 10 to 20.
        damageResult = Random.Range(currentDamage, currentDamage + currentDamage);
        Vector3 target = enemy.target.position;

        // Each axis gets its own inaccuracy sample, so the aim point scatters in 3D around the
        // target.
        target += new Vector3(
                    inaccuracy.Get(),
                    inaccuracy.Get(),
                    inaccuracy.Get()
                );

        if (arrow) { //<! Fire Arrow
            if (!FireArrow(target)) { return; }
            PlayAudio();
            RemoveAmmo();
        } else { //<! Fire Bullet
            if (!RaycastShot(target)) { return; }
            PlayAudio();
            RemoveAmmo();
        }
    }
    #endregion

    void RemoveAmmo() {
        shotsFired++;
        mFlashState = true;
        // Re-enables the component so that Update and LateUpdate keep running to drive the flash
        // and the burst.
        enabled = true;
    }

    #region FireRaycast
    bool RaycastShot (Vector3 to) {
        RaycastHit hit;
        Vector3 position = enemy.eyePointPosition;
        Debug.DrawLine(position, to, Color.blue);

        // The line runs from the eye point to the scattered aim point, and the first collider on
        // it takes the hit. With no collider on the line, the shot counts as a miss.
        if (!Physics.Linecast(position, to, out hit)) { return false; }
        if (hit.rigidbody) {
            Vector3 direction = to - position;
            // The force grows with distance; for example, a 10-unit line with fixedDeltaTime 0.02
            // gives a force of magnitude 10 / 2 = 5.
            hit.rigidbody.AddForceAtPosition(direction / (Time.fixedDeltaTime * 100), hit.point);
        }

        // Particles are handled before damage, and EmmitParticles itself skips the character
        // layers.
        EmmitParticles(hit.point, hit.normal, hit.collider.gameObject.layer);

        switch (hit.collider.gameObject.layer) {

            //<! enemy
            case 13: HandleEnemyDamage(hit.collider); break;

            //<! apple
            case 9: HandleAppleDamage(hit.collider); break;

            //<! breakableObject
            case 19: HandleBreakableObject(hit.collider); break;

            //<! FPSPlayer
            case 11:
            case 20: HandlePlayerDamage(hit.collider); break;
        }

        return true;
    }
    #endregion

    #region FireArrow
    bool FireArrow (Vector3 to) {
        // Each arrow shot spawns a new instance of the arrow prefab. Returning false keeps the
        // shot out of the burst count.
        GameObject arrowGO = Instantiate(arrow);
        if (!arrowGO) { return false; }

        ArrowProjectile current = arrowGO.GetComponent<ArrowProjectile>();
        if (!current) { return false; }

        // The damage passed to the arrow is truncated to an int; for example, 17.8 becomes 17.
        current.Fire(this, (int)damageResult, to);
        return true;
    }
    #endregion

    #region FireDamage
    void HandleEnemyDamage(Collider o) {
        characterDamage = o.GetComponent<CharacterDamage>();
        if (characterDamage) {
            characterDamage.ApplyDamage(damageResult, Vector3.zero, position);
        }
    }
    void HandleAppleDamage(Collider o) {
        appleFall = o.GetComponent<AppleFall>();
        if (appleFall) {
            appleFall.ApplyDamage(damageResult);
        }
    }
    void HandleBreakableObject(Collider o) {
        breakableObject = o.GetComponent<BreakableObject>();
        if (breakableObject) {
            breakableObject.ApplyDamage(damageResult);
        }

        explosiveObject = o.GetComponent<ExplosiveObject>();
        if (explosiveObject) {
            explosiveObject.Damage(damageResult);
        }

        mineExplosion = o.GetComponent<MineExplosion>();
        if (mineExplosion) {
            mineExplosion.ApplyDamage(damageResult);
        }
    }
    void HandlePlayerDamage(Collider o) {
        // The player component is cached on the first hit and reused afterwards, even when a later
        // hit lands on a different collider of those layers.
        if (!player) {
            player = o.GetComponent<FPSPlayer>();
        }

        if (player) {
            player.ApplyDamage((int)damageResult);
        }

        // Cached the same way as the player: only the first collider looked up is ever used.
        if (!leanColliderDamage) {
            leanColliderDamage = o.GetComponent<LeanColliderDamage>();
        }

        if (leanColliderDamage) {
            leanColliderDamage.ApplyDamage(damageResult);
        }
    }
    #endregion

    #region FireEffects
    void PlayAudio () {
        if (!audio.source || !audio.enabled) { return; }
        audio.PlayFire();
    }

    void EmmitParticles (Vector3 at, Vector3 normal, int layer) {
        // No impact particles appear on the layers that HandleEnemyDamage and HandlePlayerDamage
        // handle.
        if (!particleEmitter ||
                layer == 11 ||
                layer == 20 ||
                layer == 13
            ) { return; }

        particleEmitter.transform.position = at;
        // Turns the emitter's up axis to the surface normal, so the particles spray away from the
        // surface.
        particleEmitter.transform.rotation = Quaternion.FromToRotation(Vector3.up, normal);
        particleEmitter.Emit();
    }
    #endregion
}
