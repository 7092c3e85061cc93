/*
 * Plain data holders for waves: a WaveModel lists groups, and each group has a time and one
 * EnemiesModel. That model holds a count, two timings and the EnemyModel to spawn. TowerModel is
 * read when a tower is upgraded or sold.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveModel {
	public List<GroupEnemiesModel> enemies;
}
public class GroupEnemiesModel {
	public float time;
	public EnemiesModel enemies;
}
public class EnemiesModel {
	public int size;
	public float timeEnemies,timeEnemy;
	public EnemyModel enemy;
}
public class EnemyModel {
	public float heath{set;get;}

	public int level{set;get;}

	public float heathBarSize{get;set;}
	
	public float posX{get;set;}

	public float posY{get;set;}

	public float posZ{get;set;}

	public int nextPos{get;set;}
	
	public float heathSave{get;set;}
}
public class TowerModel {
	
	public int level,state;
	
	public float speed,damage;
}
