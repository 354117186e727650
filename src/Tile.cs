/*
 * Holds one grid cell: its type, point, path-finder node and current entity or obstacle. Occupy
 * and UnOccupy change the occupant and the free flag and refresh the path finder's obstacles. mask
 * reports which movement flags currently apply.
 */
using UnityEngine;


public class Tile
{
	public TileType tileType;
	public Point point;
	public Entity _occupantEntity;
	public Obstacle _occupantObstacle;
	private bool _isFree = true;
	public PathFinderNode node;
	public string environmentPowerID;

	public Tile(int p_x, int p_z, TileType p_tileType)
	{
		point = new Point(p_x, p_z);
		tileType = p_tileType;
	}

	public Entity occupantEntity
	{
		get
		{
			return _occupantEntity;
		}
	}

	public bool isOccupiedByEntity
	{
		get
		{
			return _occupantEntity != null;
		}
	}

	public Obstacle occupantObstacle
	{
		get
		{
			return _occupantObstacle;
		}
	}

	public bool isOccupiedByObstacle
	{
		get
		{
			return _occupantObstacle != null;
		}
	}

	public bool isFree
	{
		get
		{
			return _isFree;
		}
	}

	/// <summary>
	/// A living tower blocks the cell completely with 0. An obstacle leaves only flying passage.
	/// Otherwise the type's own flags apply; for example, BUILD|NORMAL_ROAD gives 3.
	/// </summary>
	public int mask
	{
		get
		{
			if (isOccupiedByEntity)
			{
				TowerEntity te = occupantEntity as TowerEntity;

				if (te != null)
				{
					if (!te.deadFlag)
					{
						return 0;
					}
				}
			}

			if (isOccupiedByObstacle)
			{
				return (int)TileType.FLAGS.ONLY_FLY;
			}

			return (int)tileType.mask;
		}
	}

	public bool isRoad
	{
		get
		{
			if ((tileType.mask & TileType.FLAGS.NORMAL_ROAD)
				== TileType.FLAGS.NORMAL_ROAD)
			{
				return true;
			}

			return false;
		}
	}

	public bool isBuildable
	{
		get
		{
			if ((tileType.mask & TileType.FLAGS.BUILD) == TileType.FLAGS.BUILD)
			{
				return true;
			}

			return false;
		}
	}

	public Vector3 worldPosition
	{
		get
		{
			return Grid.TileCoordToWorldPos(point);
		}
	}

	public void OnTap()
	{
		if (isOccupiedByEntity)
		{
			_occupantEntity.OnTap();
		}

		if (isOccupiedByObstacle)
		{
			_occupantObstacle.OnTap();
		}
	}

	public void OccupantUpdated()
	{
		DisposableSingleton<PathFinder>.instance.UpdateObstacles(node);
	}

	/// <summary>
	/// Mines skip the build check and can go on any cell, and they leave the path finder untouched.
	/// InteractiveEntity and PrincessEntity also skip the build check. Any other entity, and an
	/// obstacle with no entity set, needs a buildable, free cell.
	/// </summary>
	private void Occupy()
	{
		if (!( _occupantEntity is MineEntity) && !CanOccupy() && !( _occupantEntity is InteractiveEntity ) && !(_occupantEntity is PrincessEntity )) 
		{
			Log.Error("Tile.Occupy: could not occupy tile"); 
			return; 
		}

		if (_occupantEntity is MineEntity && !CanOccupy(_occupantEntity)) 
		{ 
			Log.Error("Tile.Occupy: could not occupy tile"); 
			return;
		}
		
		_isFree = false;

		if (node != null && !(_occupantEntity is MineEntity))
		{
			DisposableSingleton<PathFinder>.instance.UpdateObstacles(node);
		}
	}

	public void Occupy(Entity entity)
	{
		_occupantEntity = entity;
		Occupy();
	}

	public void Occupy(Obstacle obstacle)
	{
		_occupantObstacle = obstacle;
		Occupy();
	}

	/// <summary>
	/// Clears both occupants at once, whichever one was set.
	/// </summary>
	public void UnOccupy()
	{
		_isFree = true;

		_occupantEntity = null;
		_occupantObstacle = null;

		DisposableSingleton<PathFinder>.instance.UpdateObstacles(node);
	}

	public bool CanOccupy()
	{
		return isBuildable && isFree;
	}

	public bool CanOccupy(Entity entity)
	{
		if (entity is MineEntity)
		{
			return true;
		}

		return false;
	}
}
