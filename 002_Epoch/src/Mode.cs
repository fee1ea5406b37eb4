/*
 * Serializable data holders describing how a game mode is set up: level values, missions, a mode
 * core, season and event identifiers, a level score and replay data. Each constructor fills only
 * its own subset of these and leaves the rest at null. The subclasses only forward to base
 * constructors, so a Career copies its data from a CareerEvent, a Replay carries only replay data,
 * and Offroad, Rally and Asphalt take a mode core with optional level values and missions. Special
 * and Online add nothing and get only the parameterless constructor.
 */
using System;

[Serializable]
public class Mode
{
    public Mode(){}
    public Mode( ModeCore _modeCore )
    {
        modeCore = _modeCore;
    }

    public Mode( LevelValues m_levelValues , Mission[] m_missions )
    {
        levelValues = m_levelValues;
        missions = m_missions;
    }
    
    public Mode( LevelValues m_levelValues , Mission[] m_missions , ModeCore m_modeCore )
    {
        levelValues = m_levelValues;
        missions = m_missions;
        modeCore = m_modeCore;
    }
    
    /// <summary>
    /// Chains to the two-argument constructor first, which sets levelValues and missions, and then
    /// copies the two identifiers; a null event throws NullReferenceException before any field is
    /// set.
    /// </summary>
    public Mode(CareerEvent e ) : this(e.levelValues , e.missions)
    {
        seasonId = e.seasonId;
        eventId = e.id;
    }

    public Mode(ReplayData _repData)
    {
        replayData = _repData;
    }
    
    public virtual ModeCore  modeCore { get; set; }
    public virtual LevelValues levelValues { get; set; } 
    public virtual Mission[] missions { get; set; }
    public virtual string seasonId { get; set; } 
    public virtual string eventId { get; set; } 
    /// <summary>
    /// No constructor shown sets this; it stays null until assigned through the setter.
    /// </summary>
    public virtual string levelScore { get; set; }
    public virtual ReplayData  replayData { get; set; }
}

[Serializable]
public class Career : Mode
{
    public Career(CareerEvent _careerEvent) : base(_careerEvent)
    {
        
    }
}

[Serializable]
public class Special : Mode
{
    
}

[Serializable]
public class Online : Mode
{

}

[Serializable]
public class Demo : Mode
{
    public Demo( LevelValues lv , Mission[] ms ) : base(lv,ms){}
}

[Serializable]
public class Replay : Mode
{
    public Replay(ReplayData _replayData) : base(_replayData){}
}

[Serializable]
public class Offroad : Mode
{
    public Offroad(LevelValues lv , Mission[] ms  , ModeCore _modeCore) : base( lv , ms  , _modeCore){}
    public Offroad(ModeCore _modeCore) : base( _modeCore){}
}

[Serializable]
public class Rally : Mode
{
    public Rally(LevelValues lv , Mission[] ms,  ModeCore _modeCore) : base( lv , ms , _modeCore){}
    public Rally(ModeCore _modeCore) : base( _modeCore){}
}

[Serializable]
public class Asphalt : Mode
{
    public Asphalt(LevelValues lv , Mission[] ms, ModeCore _modeCore) : base( lv , ms  , _modeCore){}
    public Asphalt(ModeCore _modeCore) : base( _modeCore){}
}
