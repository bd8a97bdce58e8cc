/*
 * Holds one group of localized strings tagged by ResName, and each named property is a typed view
 * over a few shared backing fields. Each setter tags the instance with its group name and stores
 * the value. Each getter returns the value only when the tag matches, and otherwise returns null
 * for arrays or string.Empty for single strings. Many properties share a field, so an instance for
 * one group should be filled through that group's setters and read through that same group's
 * getters.
 */
using UnityEngine;

public class LanguageRes {
    /// <summary>
    /// Names the group this instance holds. Every getter checks it, and every setter except
    /// RESNAME's overwrites it.
    /// </summary>
    private string ResName;
    private string title;
    /// <summary>
    /// intro backs most single-array groups, explain holds a group's second array, and title holds
    /// the single-string groups. m_cash, m_coin and m_energy serve only the two store groups.
    /// </summary>
    private string[] intro;
    private string[] explain;
    private string[] m_cash;
    private string[] m_coin;
    private string[] m_energy;

    /// <summary>
    /// Changes the tag without touching stored values, so the getters of the new group expose
    /// whatever the shared fields already hold.
    /// </summary>
    public string RESNAME
    {
        get { return ResName; }
        set { ResName = value; }
    }

    /// <summary>
    /// Returns one guide line by index when the instance is tagged ResYindao. An index outside
    /// intro, or an unset intro, throws instead of returning empty.
    /// </summary>
    public string YINDAOINDEX(int index)
    {
        if (ResName == "ResYindao")
        {
            return intro[index];
        }

        return string.Empty;
    }

    /// <summary>
    /// The if in each setter amounts to a plain assignment of the tag, which re-tags the instance
    /// whenever the group differs.
    /// </summary>
    public string[] RESYINDAO
    {
        get
        {
            if (ResName == "ResYindao")
            {
                return intro;
            }

            // Array getters return null on a mismatch, so callers must check before indexing or
            // reading Length.
            return null;
        }
        set
        {
            if (ResName != "ResYindao")
            {
                ResName = "ResYindao";
            }
            intro = value;
        }
    }

    /// <summary>
    /// RESCHECK, RESUPGRADETITLE and RESREFILL all store into title, so which of them can read it
    /// depends on the last tag set.
    /// </summary>
    public string RESCHECK
    {
        get
        {
            if (ResName == "ResChecked")
            {
                return title;
            }
            return string.Empty;
        }
        set
        {
            if (ResName != "ResChecked")
            {
                ResName = "ResChecked";
            }
            title = value;
        }
    }

    public string RESUPGRADETITLE
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return title;
            }
            return string.Empty;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            title = value;
        }
    }

    /// <summary>
    /// Setting RESUPGRADEEXPLAIN and then RESMARKETUPGRADENAME re-tags the instance to
    /// ResMarketUpgrades. RESMARKETUPGRADEEXPLAIN then returns the upgrade explain array, because
    /// both use explain and it is never cleared.
    /// </summary>
    public string[] RESUPGRADEINTRO
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return intro;
            }

            return null;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            intro = value;
        }
    }
    public string[] RESUPGRADEEXPLAIN
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            explain = value;
        }
    }

    /// <summary>
    /// The kitchen upgrade panel indexes this property and RESMARKETUPGRADEEXPLAIN by slot. If that
    /// entry carries another tag, these return null and the indexing throws.
    /// </summary>
    public string[] RESMARKETUPGRADENAME
    {
        get 
        {
            if (ResName == "ResMarketUpgrades")
            {
                return intro;
            }
            else
            {
                return null;
            }
        }
        set 
        {
            if (ResName != "ResMarketUpgrades")
            {
                ResName = "ResMarketUpgrades";
            }
            intro = value;
        }
    }

    public string[] RESMARKETUPGRADEEXPLAIN
    {
        get
        {
            if (ResName == "ResMarketUpgrades")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResMarketUpgrades")
            {
                ResName = "ResMarketUpgrades";
            }
            explain = value;
        }
    }

    /// <summary>
    /// RESHINT, RESAIM, the task groups, RESCLOSING, RESLOCKNAME and RESMOREGAMENAME each keep
    /// their single array in intro.
    /// </summary>
    public string[] RESHINT
    {
        get
        {
            if (ResName == "ResHints")
            {
                return intro;
            }
            else
            {
                return null;
            }
        }
        set
        {
            if (ResName != "ResHints")
            {
                ResName = "ResHints";
            }
            intro = value;
        }
    }

    public string[] RESAIM
    {
        get
        {
            if (ResName == "ResAim")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResAim")
            {
                ResName = "ResAim";
            }
            intro = value;
        }
    }

    public string RESREFILL
    {
        get
        {
            if (ResName == "ResRefill")
            {
                return title;
            }
            return string.Empty;
        }
        set
        {
            if (ResName != "ResRefill")
            {
                ResName = "ResRefill";
            }
            title = value;
        }
    }

    /// <summary>
    /// Each task group has its own tag, so one instance cannot hold ramen, drink or customer names
    /// together with the general task list.
    /// </summary>
    public string[] RESTASKS
    {
        get
        {
            if (ResName == "ResTasks")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasks")
            {
                ResName = "ResTasks";
            }
            intro = value;
        }
    }

    public string[] RESTASKSRAMENNAME
    {
        get
        {
            if (ResName == "ResTasksRamen")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksRamen")
            {
                ResName = "ResTasksRamen";
            }
            intro = value;
        }
    }

    public string[] RESTASKSDRINKNAME
    {
        get
        {
            if (ResName == "ResTasksDrinks")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksDrinks")
            {
                ResName = "ResTasksDrinks";
            }
            intro = value;
        }
    }

    public string[] RESTASKSCUSTOMERNAME
    {
        get
        {
            if (ResName == "ResTasksCustomers")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksCustomers")
            {
                ResName = "ResTasksCustomers";
            }
            intro = value;
        }
    }

    public string[] RESCLOSING
    {
        get
        {
            if (ResName == "ResClosing")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResClosing")
            {
                ResName = "ResClosing";
            }
            intro = value;
        }
    }

    /// <summary>
    /// ResStore is the only group that fills every field except title: names go in intro, labels in
    /// explain, and three arrays in m_cash, m_coin and m_energy.
    /// </summary>
    public string[] RESSTORENAME
    {
        get
        {
            if (ResName == "ResStore")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            intro = value;
        }
    }

    /// <summary>
    /// Reading RESSTORECASH after RESSTOREINTRODUCECASH has been set returns null, because the tag
    /// then reads ResStoreIntroduce.
    /// </summary>
    public string[] RESSTORECASH
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_cash;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            m_cash = value;
        }
    }
    public string[] RESSTORECOIN
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_coin;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            m_coin = value;
        }
    }
    public string[] RESSTOREENERGY
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_energy;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            m_energy = value;
        }
    }

    public string[] RESSTORELABEL
    {
        get
        {
            if (ResName == "ResStore")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            explain = value;
        }
    }

    /// <summary>
    /// ResStoreIntroduce reuses m_cash, m_coin and m_energy. Setting it on an instance tagged
    /// ResStore leaves the store names and labels in place but hides them from the store getters.
    /// </summary>
    public string[] RESSTOREINTRODUCECASH
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_cash;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            m_cash = value;
        }
    }
    public string[] RESSTOREINTRODUCECOIN
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_coin;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            m_coin = value;
        }
    }
    public string[] RESSTOREINTRODUCEENERGY
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_energy;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            m_energy = value;
        }
    }

    /// <summary>
    /// Returns null unless the last tag set is ResLock, even when intro holds strings from another
    /// group.
    /// </summary>
    public string[] RESLOCKNAME
    {
        get
        {
            if (ResName == "ResLock")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResLock")
            {
                ResName = "ResLock";
            }
            intro = value;
        }
    }

    /// <summary>
    /// Follows the same rule; an array that was never set also returns null under the right tag.
    /// </summary>
    public string[] RESMOREGAMENAME
    {
        get
        {
            if (ResName == "ResMoreGame")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResMoreGame")
            {
                ResName = "ResMoreGame";
            }
            intro = value;
        }
    }
}
