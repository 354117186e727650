/*
 * Describes a map region built from a Region record and decides, from server time, whether it is
 * listed and playable. The show and hide dates bound listing, the activate and deactivate dates
 * bound play, and regionStatus combines both into a STATUS. nextRegionUpdateEventTicks gives the
 * time until the next of these boundaries so callers know when to recheck. Levels are found lazily
 * by matching quests to this region's id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class RegionDefinition
{
    private string _id;
    private List<LevelDefinition> _levels;
    private string _name;
    private int _seq;
    private string _assetName;
    private string _prerequisite;
    public bool blocked;
    public bool alwaysActive;
    private DateTime _dateToShow;
    private DateTime _dateToActivate;
    private DateTime _dateToDeactivate;
    private DateTime _dateToHide;
    private int _assetBundleId;
    private int _assetBundlePrefabId;

    public RegionDefinition(Region region)
    {
        _id = region.Id;
        _name = region.Name;
        _seq = region.Seq;
        _assetName = region.AssetName;
        _prerequisite = region.Prerequisite;
        blocked = true;
        alwaysActive = bool.Parse(region.AlwaysActive.ToString());
        _assetBundleId = region.AssetBundleId;
        _assetBundlePrefabId = region.AssetBundlePrefabId;

        // Dates are parsed only when the region is not alwaysActive and all four strings are
        // non-empty. Otherwise they stay DateTime.MinValue, so showInRegionList and isActivated
        // return false, because no current time is earlier than MinValue.
        if ( !alwaysActive && region.DateToShow != string.Empty && region.DateToActivate != string.Empty && region.DateToDeactivate != string.Empty && region.DateToHide != string.Empty)
        {
            // A fixed en-us culture makes parsing independent of the device locale.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("en-us");
    
            _dateToShow 		= System.DateTime.Parse(region.DateToShow.ToString(), ci);
            _dateToActivate 	= System.DateTime.Parse(region.DateToActivate.ToString(), ci);
            _dateToDeactivate 	= System.DateTime.Parse(region.DateToDeactivate.ToString(), ci);
            _dateToHide 		= System.DateTime.Parse(region.DateToHide.ToString(), ci);
        }
    }

    public virtual int seq
    {
        get { return _seq; }
    }

    public virtual string id
    {
        get { return _id; }
    }

    public virtual string name
    {
        get { return _name; }
    }

    public virtual string assetName
    {
        get { return _assetName; }
    }

    public virtual string prerequisite
    {
        get { return _prerequisite; }
    }

    public virtual int assetBundleId
    {
        get { return _assetBundleId; }
    }

    public virtual int assetBundlePrefabId
    {
        get { return _assetBundlePrefabId; }
    }

    public virtual List<LevelDefinition> levels
    {
        get 
        {
            // Built once on first access and cached, so quests added to DataModel later are not
            // picked up.
            if (_levels == null)
            {
                _levels = new List<LevelDefinition>();

                foreach (string key in DataModel.current.Quests.Keys)
                {
					if (DataModel.current.Quests[key].RegionId == _id)
					{
						LevelDefinition _level = new LevelDefinition(key);
						_levels.Add(_level);
					}
                }



            }
            return _levels;
        }
    }

    public bool showInRegionList()
    {
        if (alwaysActive == true)
        {
            return true;
        } 
        else {

            // ServerTs is scaled from milliseconds to ticks, counting from DateTime's zero point.
            DateTime current = new DateTime(TimeUtility.ServerTs * (long)TimeSpan.TicksPerMillisecond);

            // The show date is inclusive and the hide date is exclusive.
            if (_dateToShow <= current && current < _dateToHide)
            {
                return true;
            }
        }
           
        return false;
    }

	public bool isActivated()
	{
		if (alwaysActive == true)
		{
			return true;
		} 
		else {

			DateTime current = new DateTime(TimeUtility.ServerTs * (long)TimeSpan.TicksPerMillisecond);

			if (_dateToActivate <= current && current < _dateToDeactivate)
			{
				return true;
			}
		}
		return false;
	}

	public RegionDefinition.STATUS regionStatus()
	{
		// Shown and active gives ACTIVATED, shown but inactive gives DEACTIVATED, and anything not
		// shown gives HIDEN regardless of activation.
		if ( this.showInRegionList() && this.isActivated() )
		{
			return RegionDefinition.STATUS.ACTIVATED;
		}
		else if ( this.showInRegionList() && ! this.isActivated() )
		{
			return RegionDefinition.STATUS.DEACTIVATED;
		}
		else if ( ! this.showInRegionList() )
		{
			return RegionDefinition.STATUS.HIDEN;
		}

		return RegionDefinition.STATUS.HIDEN;
	}

	public long nextRegionUpdateEventTicks()
	{
		// One day in ticks
		long distTicks = TimeUtility.DayInMilliseconds * 10000;

		if( alwaysActive == true)
		{
			return distTicks;
		}

		DateTime current = new DateTime(TimeUtility.ServerTs * (long)TimeSpan.TicksPerMillisecond);
		long newDist;

		// Each of the four checks keeps the smallest strictly positive distance, so past
		// boundaries and one exactly at now are ignored. Example: with show already passed,
		// activate in 2 hours, and the other boundaries past or more than a day away, the result
		// is 2 hours, or 72,000,000,000 ticks.
		newDist = this._dateToShow.Ticks - current.Ticks;
		if( newDist < distTicks && newDist > 0)
		{
			if( newDist < 0)
			{
				newDist = 0;
			}
			distTicks = newDist;
		}

		newDist = this._dateToActivate.Ticks - current.Ticks;
		if( newDist < distTicks  && newDist > 0)
		{
			if( newDist < 0)
			{
				newDist = 0;
			}
			distTicks = newDist;
		}

		newDist = this._dateToDeactivate.Ticks - current.Ticks;
		if( newDist < distTicks  && newDist > 0)
		{
			if( newDist < 0)
			{
				newDist = 0;
			}
			distTicks = newDist;
		}

		newDist = this._dateToHide.Ticks - current.Ticks;
		if( newDist < distTicks  && newDist > 0)
		{
			if( newDist < 0)
			{
				newDist = 0;
			}
			distTicks = newDist;
		}

		return distTicks;
	}

	public enum STATUS {
		ACTIVATED = 0,
		DEACTIVATED = 1,
		HIDEN 		= 2
	}
}
