/*
 * Sits on the parent of a level's enemies and registers with Locator. It collects the Enemy
 * components below it, finds the level's CubePickupManager and hands each enemy's death to it as
 * a burst of cubes. Children and the indexer give the direct children, one per enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	private List<Enemy> m_Enemies = new List<Enemy>();
	private HashSet<Enemy> m_Set = new HashSet<Enemy>();
	private CubePickupManager m_CubeManager;

	public IEnumerable<Enemy> Enemies { get { return m_Enemies; } }
	public int Children { get { return transform.childCount; } }
	public Transform this[int index] { get { return transform.GetChild(index); } }

	void Awake()
	{
		Locator.Add(this);
	}

	void Start()
	{
		FindCubeManager();
		FindEnemies();
		SetEnemies();
	}

	public void FindCubeManager()
	{
		m_CubeManager = Locator.Get<CubePickupManager>();
	}

	public void FindEnemies()
	{
		m_Enemies = new List<Enemy>(GetComponentsInChildren<Enemy>());
	}

	// Each enemy bursts into cubes when its health runs out; an enemy already set is skipped.
	public void SetEnemies()
	{
		foreach (Enemy enemy in m_Enemies)
		{
			if (!m_Set.Add(enemy))
				continue;
			Enemy current = enemy;
			current.stats.onDamage += (amount, direction, at) =>
			{
				if (!current.stats.Alive && m_CubeManager)
					m_CubeManager.SpawnBlocks(current.position, current.gameObject.FindPrimaryMaterial());
			};
		}
	}
}
