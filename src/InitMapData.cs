/*
 * Builds the wave list for one map from hand-written calls and loops, where each call turns a set
 * of parallel arrays into a WaveModel. initWave pairs the arrays index by index into groups, and
 * initListEnemies stamps the wave's time onto each group. initEnemies then fills in the batch
 * count and timings, and initEnemy records only the level. Every call to map1 allocates new model
 * objects, so changing a returned list does not affect later calls.
 */
using System.Collections.Generic;

public class InitMapData
{
	/// <summary>
	/// Waves are appended in play order, so a wave's list index is its position. 79 explicit calls
	/// come first, then the loops add 91, 120, 120 and 589 more, for 999 waves in total.
	/// </summary>
	public static List<WaveModel> map1()
	{
		List<WaveModel> data = new List<WaveModel>();
		// Arguments are time, then per-group arrays of level, size, timeEnemy and timeEnemies.
		// This wave has time 20 and one group with level 1, size 3, timeEnemy 10 and timeEnemies
		// 1.
		data.Add(initWave(20,new int[]{1},new int[]{3},new float[]{10.0f},new float[]{1.0f}));

		data.Add(initWave(1,new int[]{1},new int[]{4},new float[]{7.0f},new float[]{1.0f}));

		data.Add(initWave(1,new int[]{1},new int[]{5},new float[]{5.0f},new float[]{1.0f}));

		data.Add(initWave(1,new int[]{1},new int[]{5},new float[]{4.0f},new float[]{1.0f}));

		data.Add(initWave(1,new int[]{1},new int[]{7},new float[]{3.0f},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{1},new int[]{7},new float[]{2.5f},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{1},new int[]{7},new float[]{2},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{1},new int[]{7},new float[]{1.5f},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{1},new int[]{7},new float[]{1.25f},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{1},new int[]{7},new float[]{1f},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{2},new int[]{2},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{2},new int[]{3},new float[]{4},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{2},new int[]{4},new float[]{4},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{2},new int[]{5},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(5,new int[]{2},new int[]{6},new float[]{2},new float[]{1.0f}));

		// Two-element arrays make two groups in one wave that share its time of 5 but keep their
		// own level, size and timings. Each of the other arrays needs at least as many entries as
		// the level array, or initWave throws IndexOutOfRangeException; extra entries are ignored.
		data.Add(initWave(5,new int[]{1,2},new int[]{6,6},new float[]{4,4},new float[]{1.0f,2.0f}));

		data.Add(initWave(5,new int[]{1,2},new int[]{7,7},new float[]{3,3},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{1,2},new int[]{7,7},new float[]{2.5f,2.5f},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{1,2},new int[]{7,7},new float[]{2,2},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{3},new int[]{1},new float[]{2},new float[]{1.0f}));

		data.Add(initWave(10,new int[]{1,3},new int[]{7,1},new float[]{2,2},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{2,3},new int[]{7,1},new float[]{2,2},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{1,3},new int[]{7,2},new float[]{2,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{3},new int[]{2},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(10,new int[]{3},new int[]{3},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(10,new int[]{1,3},new int[]{10,2},new float[]{2,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(10,new int[]{2,3},new int[]{10,2},new float[]{2,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{3},new int[]{4},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{3},new int[]{4},new float[]{4},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{3},new int[]{5},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{1},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{2},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{3},new float[]{7},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{3,4},new int[]{5,2},new float[]{2,3},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{3,4},new int[]{7,2},new float[]{2,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{3},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{4},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{5},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{3,4},new int[]{10,2},new float[]{2,5},new float[]{1.0f,2.0f}));

		// Four groups, levels 1 to 4, with timeEnemies 1 to 4.
		data.Add(initWave(15,new int[]{1,2,3,4},new int[]{10,10,7,2},new float[]{1.5f,1.5f,2,5},new float[]{1.0f,2.0f,3.0f,4.0f}));

		data.Add(initWave(15,new int[]{5},new int[]{2},new float[]{10},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{5},new int[]{3},new float[]{8},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{5},new int[]{4},new float[]{7},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{5},new int[]{5},new float[]{6},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{4,4},new float[]{10,10},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{5,5},new float[]{8,8},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{6,6},new float[]{8,8},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{6,6},new float[]{7,7},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{6,6},new float[]{5,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{4,5},new int[]{6,6},new float[]{4,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{6},new int[]{1},new float[]{1f},new float[]{1.0f}));

		data.Add(initWave(30,new int[]{6,4},new int[]{1,6},new float[]{4,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{6,5},new int[]{1,6},new float[]{4,5},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{6},new int[]{2},new float[]{10},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{4},new int[]{15},new float[]{3f},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{5},new int[]{15},new float[]{3f},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{6},new int[]{3},new float[]{10},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{6},new int[]{4},new float[]{8},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{6},new int[]{5},new float[]{7},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{6},new int[]{6},new float[]{6},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{1},new float[]{1f},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{6},new int[]{8},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{2},new float[]{15},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{6},new int[]{15},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{2},new float[]{15},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{7,5},new int[]{2,15},new float[]{30,4},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{3},new float[]{15},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{7,5},new int[]{3,15},new float[]{20,4},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{4},new float[]{10},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{7,5},new int[]{4,20},new float[]{15,3},new float[]{1.0f,2.0f}));

		data.Add(initWave(15,new int[]{8},new int[]{1},new float[]{1},new float[]{1.0f}));

		data.Add(initWave(20,new int[]{7,6},new int[]{4,20},new float[]{15,3},new float[]{1.0f,2.0f}));

		data.Add(initWave(30,new int[]{8},new int[]{1},new float[]{1},new float[]{1.0f}));
		data.Add(initWave(60,new int[]{8},new int[]{1},new float[]{1},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{10},new float[]{5},new float[]{1.0f}));

		data.Add(initWave(60,new int[]{8},new int[]{1},new float[]{1},new float[]{1.0f}));

		data.Add(initWave(15,new int[]{7},new int[]{20},new float[]{3},new float[]{1.0f}));

		data.Add(initWave(60,new int[]{8},new int[]{2},new float[]{10},new float[]{1.0f}));

		data.Add(initWave(60,new int[]{7},new int[]{30},new float[]{2},new float[]{1.0f}));

		// Six waves, each with one group for every level from 1 to 8.
		for(int i=0;i<6;i++)
		{
			// At i = 0, per is 0 and 3/per is positive infinity in float arithmetic, which
			// compares greater than 1, so no exception occurs. For i = 1 to 5, 3/per runs from 150
			// down to 30, so d is 1 on every pass and 3 after the multiply.
			float per = i/50f;
			float d = 3/per>1?1:3/per;
			d*=3;
			// per is reused at half the scale, 0 to 0.05, for the sizes.
			per = i/100f;

			// The cast truncates: per*30 runs 0, 0.3, 0.6, 0.9, 1.2, 1.5, so size is 30 for i = 0
			// to 3 and 31 for i = 4 and 5.
			int size = (int)(per*30)+30;

			// The level-8 group gets size 3 because per*3 stays below 1, and its timeEnemy is d*10
			// = 30, while levels 1 to 7 use d = 3.
			data.Add(initWave(30,new int[]{1,2,3,4,5,6,7,8},new int[]{size,size,size,size,size,size,size,3+(int)(per*3)},new float[]{d,d,d,d,d,d,d,d*10},new float[]{1.0f,2.0f,3.0f,4.0f,5.0f,6.0f,7.0f,8.0f}));
		}
		for(int i=0;i<10;i++)	
		{
			// Integer division makes the size step every two waves: i = 0 to 9 gives 4, 4, 5, 5,
			// 6, 6, 7, 7, 8, 8.
			data.Add(initWave(30,new int[]{8},new int[]{4+i/2},new float[]{10},new float[]{5.0f}));
		}
		for(int i=0;i<10;i++)	
		{
			data.Add(initWave(30,new int[]{1},new int[]{5+i},new float[]{5},new float[]{3.0f}));
		}
		for(int i=0;i<15;i++)	
		{
			// Size grows by 2 per wave, from 5 at i = 0 to 33 at i = 14.
			data.Add(initWave(30,new int[]{2},new int[]{5+i*2},new float[]{3},new float[]{3.0f}));
		}
		for(int i=0;i<10;i++)	
		{
			data.Add(initWave(30,new int[]{3},new int[]{4+i/2},new float[]{10},new float[]{3.0f}));
		}
		for(int i=0;i<10;i++)	
		{
			data.Add(initWave(30,new int[]{3},new int[]{5+i},new float[]{5},new float[]{3.0f}));
		}
		for(int i=0;i<15;i++)	
		{
			data.Add(initWave(30,new int[]{4},new int[]{4+i/2},new float[]{15},new float[]{3.0f}));
		}
		for(int i=0;i<15;i++)	
		{
			data.Add(initWave(30,new int[]{4},new int[]{3+i},new float[]{5},new float[]{3.0f}));
		}
		// j = 1 to 4 covers levels 5 to 8. Each level gets 15 waves with timeEnemy 10, then 15
		// with timeEnemy 3, with sizes 3 to 10 from 3 + i/2.
		for(int j=1;j<5;j++)
		{
			for(int i=0;i<15;i++)
			{
				data.Add(initWave(30,new int[]{4+j},new int[]{3+i/2},new float[]{10},new float[]{3.0f}));
			}
			for(int i=0;i<15;i++)
			{
				data.Add(initWave(30,new int[]{4+j},new int[]{3+i/2},new float[]{3},new float[]{3.0f}));
			}
		}
		// j = 0 to 3 pairs levels (1,2), (3,4), (5,6) and (7,8). The first block has sizes 1 to 8
		// from i/2, and the second has sizes 1 to 5 from i/3.
		for(int j=0;j<4;j++)
		{
			for(int i=0;i<15;i++)
			{
				data.Add(initWave(30,new int[]{1+j*2,2+j*2},new int[]{1+i/2,1+i/2},new float[]{16,16},new float[]{3.0f,10.0f}));
			}
			for(int i=0;i<15;i++)
			{
				data.Add(initWave(30,new int[]{1+j*2,2+j*2},new int[]{1+i/3,1+i/3},new float[]{6,6},new float[]{3.0f,7.0f}));
			}
		}
		// The tail is 589 identical waves: time 45, one single-unit group per level 1 to 8,
		// timeEnemy 1, and timeEnemies 0, 2, 4 up to 14.
		for(int i=0;i<589;i++)
		{
			data.Add(initWave(45,new int[]{1,2,3,4,5,6,7,8},new int[]{1,1,1,1,1,1,1,1},new float[]{1f,1f,1f,1f,1f,1f,1f,1f},new float[]{0f,2f,4f,6f,8f,10f,12f,14f}));
		
		}

		return data;
	}

	/// <summary>
	/// The level array's length sets the number of groups. An empty level array yields a wave with
	/// an empty group list, and a null one throws NullReferenceException.
	/// </summary>
	static WaveModel initWave(int time,int[] level,int[] size,float[] timeEnemy,float[] timeEnemies)
	{
		WaveModel wave = new WaveModel();
		List<GroupEnemiesModel> enemies = new List<GroupEnemiesModel>();
		for(int i=0;i<level.Length;i++)
		{
			enemies.Add(initListEnemies(time,level[i],size[i],timeEnemy[i],timeEnemies[i]));
		}
		wave.enemies = enemies;
		return wave;
	}

	/// <summary>
	/// Copies the wave's time into the group, so every group in a wave carries the same time value.
	/// </summary>
	static GroupEnemiesModel initListEnemies(int time,int level,int size,float timeEnemy,float timeEnemies)
	{
		GroupEnemiesModel group = new GroupEnemiesModel();
		group.time = time;
		group.enemies = initEnemies(level,size,timeEnemy,timeEnemies);
		return group;
	}
	/// <summary>
	/// Stores the count and both timings exactly as given, with no range checks, alongside a new
	/// EnemyModel.
	/// </summary>
	static EnemiesModel initEnemies(int level,int size,float timeEnemy,float timeEnemies)
	{
		EnemiesModel enemies = new EnemiesModel();
		enemies.size = size;
		enemies.timeEnemy = timeEnemy;
		enemies.timeEnemies = timeEnemies;
		enemies.enemy = initEnemy(level);
		
		return enemies;
	}
	
	/// <summary>
	/// Only level is set; the other EnemyModel properties keep their default of 0.
	/// </summary>
	static EnemyModel initEnemy(int level)
	{
		EnemyModel enemy = new EnemyModel();
		enemy.level = level;
		
		return enemy;
	}
}
