/*
 * Sits on the parent of a level's enemies and registers with Locator. It collects the Enemy
 * components below it (hidden ones included), finds the level's CubePickupManager, and sets each
 * enemy hunting: its state machine enters its first state, and its death bursts into cubes.
 * Children and the indexer give the direct children, one per enemy.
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
		m_Enemies = new List<Enemy>(GetComponentsInChildren<Enemy>(true));
	}

	// An enemy already set is skipped, so LevelProxy's calls and Start do not set one twice.
	public void SetEnemies()
	{
		foreach (Enemy enemy in m_Enemies)
		{
			if (!m_Set.Add(enemy))
				continue;
			EnemyStateMachine machine = enemy.GetComponent<EnemyStateMachine>();
			if (machine)
				machine.enter = true;
			Enemy current = enemy;
			current.stats.onDamage += (amount, direction, at) =>
			{
				if (!current.stats.Alive && m_CubeManager)
					m_CubeManager.SpawnBlocks(current.position, current.gameObject.FindPrimaryMaterial());
			};
		}
	}
}
