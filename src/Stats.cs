/*
 * Holds an enemy's health. Start sets it to maxHealth, multiplied by the dynamic difficulty when
 * that manager exists. Damage scales the incoming amount by the player's bullet bonuses and clamps
 * health at zero. It then raises onDamageTaken, raises onNoMoreHealth on reaching zero, and raises
 * the onDamage event with the scaled amount. RecalculateDifficulty rescales the current health
 * when the difficulty changes.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Central data structure of any Enemy, it controls their health.
/// </summary>
public class Stats : MonoBehaviour 
{
  [SerializeField]
  [ReadOnly]
  private float 
    health = 0f,
    maxHealth;
  
  [SerializeField]
  private Events events;

  public delegate void OnDamage(float amount, Vector3 attackDirection, Vector3 attackPosition);

  public event OnDamage onDamage;

  /// <summary>
  /// Whether the enemy is dead or not.
  /// </summary>
  public bool Alive             { get { return 0f != health; } }
  public float Health           { get { return health; } }
  public float MaxHealth        { get { return maxHealth; } set { maxHealth = value; } }

  public UnityEvent onDamageTaken   { get { return events.onDamageTaken; } }
  public UnityEvent onNoMoreHealth  { get { return events.onNoMoreHealth; } }

  /// <summary>
  /// Start this instance.
  /// </summary>
  void Start()
  {
    Set();
  }

  /// <summary>
  /// Set this instance.
  /// </summary>
  public void Set()
  {
    if(!DynamicDifficultyManager.Instance)
    {
      health = MaxHealth;
    }
    else
    {
      health = maxHealth * DynamicDifficultyManager.Instance.GetDifficulty();
    }
  }

  /// <summary>
  /// Takes some damage
  /// <para/>Param <em>amount</em>: the damage done to the unit.
  /// </summary>
  public void Damage(float amount, Vector3 attackDirection, Vector3 attackPosition)
  {
    // Dead units ignore further hits, so onNoMoreHealth fires only once.
    if (health == 0f)
      return;

    // bullet adds 25% and bulletRIP adds 50%: with both held, 10 damage becomes 17.5.
    amount *= 1 + 0.25f * PowerUp.bullet + 0.5f * PowerUp.bulletRIP;

    health = Mathf.Max(health - amount, 0f);

    // If it has health script
    if (onDamageTaken != null)
      onDamageTaken.Invoke();

    if (health == 0f && onNoMoreHealth != null)
      onNoMoreHealth.Invoke();

    // Listeners receive the scaled amount, not the raw one.
    if (onDamage != null)
      onDamage(amount, attackDirection, attackPosition);
  }

  public void RecalculateDifficulty()
  {
    if (!DynamicDifficultyManager.Instance)
      return;

    // Undoes the old factor and applies the new one: health 40 with previous 1.0 and new 1.5
    // becomes 60.
    health /= DynamicDifficultyManager.Instance.GetPreviousDifficulty();
    health *= DynamicDifficultyManager.Instance.GetDifficulty();
  }

  [System.Serializable]
  public struct Events
  {
    public UnityEvent 
      onDamageTaken,
      onNoMoreHealth;
  }
}
