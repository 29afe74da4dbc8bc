/*
 * Builds an in-memory catalogue of 21 aircraft records at startup and pairs each with a lock flag
 * stored in PlayerPrefs. Awake first seeds the lock keys on a device that lacks key "0isLocked",
 * then calls CustomListForHeliProperties. That method fills HeliProps in serial order 0 through 20
 * and reads each record's isLocked from the key made of its serial followed by "isLocked". Because
 * seeding runs before the list is built, a fresh install reads stored values rather than the
 * GetString fallbacks. The stats themselves are hardcoded, and only the lock flags come from
 * storage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSVReading : MonoBehaviour {

    /// <summary>
    /// Static, so one value is shared by every CSVReading instance and lasts across scene loads
    /// within a session; it starts false.
    /// </summary>
    public  static bool IsAlreadyFileRead;
    public TextAsset HeliData;
    public TextAsset WeaponsData;

    /// <summary>
    /// Plain record for one aircraft; [System.Serializable] lets Unity show and save instances
    /// inside the public HeliProps list. isLocked is a string so it can take PlayerPrefs'
    /// "yes"/"no" values directly.
    /// </summary>
    [System.Serializable]
    public class HeliPropertiesVariables
    {
        /// <summary>
        /// Equals the record's index in HeliProps when that list starts empty, and its decimal text
        /// prefixes the PlayerPrefs lock key, e.g. 5 gives "5isLocked".
        /// </summary>
        public int serial;
       
        public string HeliName;
        public int HeliLv;
        public int HeliHP;
        public int HeliTopSpeed;
        public int HeliTurnRate;
        public int HleiPrice;
        public string HeliDetails;
        public string isLocked;
        public string HeliTemp;

    }

    /// <summary>
    /// Unity serializes this public list, so entries saved on the component in a scene are restored
    /// before Awake, and the 21 records are appended after them; index equals serial only when the
    /// saved list is empty.
    /// </summary>
    public List<HeliPropertiesVariables> HeliProps = new List<HeliPropertiesVariables>();

    [HideInInspector] 
    public List<HeliPropertiesCSV> WeaponsProps = new List<HeliPropertiesCSV>();

    /// <summary>
    /// Static, so every instance and every scene sees the same list until the scripting domain
    /// reloads.
    /// </summary>
    public static List<HeliPropertiesCSV> NewHeliPropsList = new List<HeliPropertiesCSV>();



    // Use this for initialization
    void Awake()
    {
        // The key "0isLocked" marks that seeding has happened: when it exists the loop is skipped,
        // so saved unlock progress is not overwritten. If other keys were deleted on their own,
        // their records fall back to the defaults passed to GetString.
        if (!PlayerPrefs.HasKey("0isLocked"))
        {
            // Seeds 31 keys, "0isLocked" through "30isLocked", because the bound is inclusive,
            // while the list below reads only serials 0 to 20.
            for (int i = 0; i <= 30; i++)
            {
                // Only serial 0 starts unlocked; for example, i = 3 writes "3isLocked" = "yes".
                if (i == 0)
                {
                    PlayerPrefs.SetString(i + "isLocked", "no");
                }
                else
                    PlayerPrefs.SetString(i + "isLocked", "yes");
            }
        }
        // Runs after seeding so each GetString below finds a stored value; with the order swapped,
        // a first run would show the fallback values instead.
        CustomListForHeliProperties();

    }

    void Start () {
    }

    public void ReadFileHeliProperties() {
    }



    /// <summary>
    /// Appends one record per aircraft in serial order; the list is never cleared, so a second call
    /// would add a second copy of all 21.
    /// </summary>
    void CustomListForHeliProperties()
    {
        // Every block follows the same pattern: create, fill the fixed stats, read isLocked from
        // PlayerPrefs, then Add.
        HeliPropertiesVariables O0 = new HeliPropertiesVariables();
        O0.serial = 0;
        O0.HeliName = "Mi-24";
        O0.HeliLv = 1;
        O0.HeliHP = 1000;
            O0.HeliTopSpeed = 250;
            O0.HeliTurnRate = 45;
            O0.HleiPrice = 0;
            O0.HeliDetails = "Due to its small size, we can load light weapons";
        // Adding an int to a string yields the key "0isLocked"; the "no" fallback applies only if
        // that key is missing.
        O0.isLocked = PlayerPrefs.GetString(0 + "isLocked", "no");
        O0.HeliTemp = "temp";
        // Logs only for the first record; HeliPropertiesVariables does not override ToString, so
        // the message shows the type name rather than the field values.
        print("adding 0 item: " + O0.ToString());
        HeliProps.Add(O0);

        HeliPropertiesVariables O1 = new HeliPropertiesVariables();
        O1.serial = 1;
        O1.HeliName = "Scorpian";
            O1.HeliLv = 1;
            O1.HeliHP = 1200;
            O1.HeliTopSpeed = 230;
            O1.HeliTurnRate = 40;
            O1.HleiPrice = 0;
            O1.HeliDetails = "can load light mediam weapons";
        // The fallback "no" here differs from the "yes" that Awake seeds for serial 1, so after
        // seeding this record reads "yes" until "no" is stored under "1isLocked"; serial 2 behaves
        // the same way.
        O1.isLocked = PlayerPrefs.GetString(1 + "isLocked", "no");
        O1.HeliTemp = "temp";
        HeliProps.Add(O1);

        HeliPropertiesVariables O2 = new HeliPropertiesVariables();
        O2.serial = 2;
        O2.HeliName = "Sikorsky";
            O2.HeliLv = 1;
            O2.HeliHP = 1500;
            O2.HeliTopSpeed = 260;
            O2.HeliTurnRate = 35;
            O2.HleiPrice = 0;
            O2.HeliDetails = "can load mediam weapons";
        O2.isLocked = PlayerPrefs.GetString(2 + "isLocked", "no");
        O2.HeliTemp = "temp";
        HeliProps.Add(O2);

        HeliPropertiesVariables O3 = new HeliPropertiesVariables();
        O3.serial = 3;
        O3.HeliName = "Tomcat";
            O3.HeliLv = 1;
            O3.HeliHP = 1800;
            O3.HeliTopSpeed = 267;
            O3.HeliTurnRate = 43;
            // This is the first record with a nonzero HleiPrice, and from serial 3 on every
            // fallback is "yes". The three zero-price records are therefore the ones whose
            // fallback is unlocked.
            O3.HleiPrice = 30000;
            O3.HeliDetails = "can load mediam heavy weapons";
        O3.isLocked = PlayerPrefs.GetString(3 + "isLocked", "yes");
        O3.HeliTemp = "temp";
        HeliProps.Add(O3);

        HeliPropertiesVariables O4 = new HeliPropertiesVariables();
        O4.serial = 4;
        O4.HeliName = "Apache WAH";
        O4.HeliLv = 1;
        O4.HeliHP = 2000;
        O4.HeliTopSpeed = 200;
        O4.HeliTurnRate = 35;
        O4.HleiPrice = 40000;
        O4.HeliDetails = "can load light mediam weapons";
        O4.isLocked = PlayerPrefs.GetString(4 + "isLocked", "yes");
        O4.HeliTemp = "temp";
        HeliProps.Add(O4);

        HeliPropertiesVariables O5 = new HeliPropertiesVariables();
        O5.serial = 5;
        O5.HeliName = "Cross-air";
        O5.HeliLv = 1;
        O5.HeliHP = 1200;
        O5.HeliTopSpeed = 230;
        O5.HeliTurnRate = 40;
        O5.HleiPrice = 55000;
        O5.HeliDetails = "can load light mediam weapons";
        O5.isLocked = PlayerPrefs.GetString(5 + "isLocked", "yes");
        O5.HeliTemp = "temp";
        HeliProps.Add(O5);

        HeliPropertiesVariables O6 = new HeliPropertiesVariables();
        O6.serial = 6;
        O6.HeliName = "Concorde";
        O6.HeliLv = 1;
        O6.HeliHP = 1800;
        O6.HeliTopSpeed = 267;
        O6.HeliTurnRate = 43;
        O6.HleiPrice = 40000;
        O6.HeliDetails = "can load mediam heavy weapons";
        O6.isLocked = PlayerPrefs.GetString(6 + "isLocked", "yes");
        O6.HeliTemp = "temp";
        HeliProps.Add(O6);

        HeliPropertiesVariables O7 = new HeliPropertiesVariables();
        O7.serial = 7;
        O7.HeliName = "Reaper";
        O7.HeliLv = 1;
        O7.HeliHP = 1800;
        O7.HeliTopSpeed = 267;
        O7.HeliTurnRate = 43;
        O7.HleiPrice = 20000;
        O7.HeliDetails = "can load mediam heavy weapons";
        O7.isLocked = PlayerPrefs.GetString(7 + "isLocked", "yes");
        O7.HeliTemp = "temp";
        HeliProps.Add(O7);

        HeliPropertiesVariables O8 = new HeliPropertiesVariables();
        O8.serial = 8;
        O8.HeliName = "Chinook";
        O8.HeliLv = 1;
        O8.HeliHP = 1800;
        O8.HeliTopSpeed = 267;
        O8.HeliTurnRate = 43;
        O8.HleiPrice = 80000;
        O8.HeliDetails = "can load mediam heavy weapons";
        // Builds the key from O8.serial instead of a literal; the result is the same "8isLocked".
        O8.isLocked = PlayerPrefs.GetString(O8.serial + "isLocked", "yes");
        O8.HeliTemp = "temp";
        HeliProps.Add(O8);

        HeliPropertiesVariables O9 = new HeliPropertiesVariables();
        O9.serial = 9;
        O9.HeliName = "Nighthawk";
        O9.HeliLv = 1;
        O9.HeliHP = 1800;
        O9.HeliTopSpeed = 267;
        O9.HeliTurnRate = 43;
        O9.HleiPrice = 30000;
        O9.HeliDetails = "can load mediam heavy weapons";
        O9.isLocked = PlayerPrefs.GetString(9 + "isLocked", "yes");
        O9.HeliTemp = "temp";
        HeliProps.Add(O9);

        HeliPropertiesVariables O10 = new HeliPropertiesVariables();
        O10.serial = 10;
        O10.HeliName = "Osprey";
        O10.HeliLv = 1;
        O10.HeliHP = 1800;
        O10.HeliTopSpeed = 267;
        O10.HeliTurnRate = 43;
        O10.HleiPrice = 50000;
        O10.HeliDetails = "can load mediam heavy weapons";
        O10.isLocked = PlayerPrefs.GetString(10 + "isLocked", "yes");
        O10.HeliTemp = "temp";
        HeliProps.Add(O10);

        HeliPropertiesVariables O11 = new HeliPropertiesVariables();
        O11.serial = 11;
        O11.HeliName = "Lockheed SR-71";
        O11.HeliLv = 1;
        O11.HeliHP = 1800;
        O11.HeliTopSpeed = 267;
        O11.HeliTurnRate = 43;
        O11.HleiPrice = 60000;
        O11.HeliDetails = "can load mediam heavy weapons";
        O11.isLocked = PlayerPrefs.GetString(11 + "isLocked", "yes");
        O11.HeliTemp = "temp";
        HeliProps.Add(O11);

        // Prices do not rise with serial (150000 for serial 13, then 120000 for serial 14), so any
        // ordering by price needs an explicit sort.
        HeliPropertiesVariables O12 = new HeliPropertiesVariables();
        O12.serial = 12;
        O12.HeliName = "F-22 Raptor";
        O12.HeliLv = 1;
        O12.HeliHP = 1800;
        O12.HeliTopSpeed = 267;
        O12.HeliTurnRate = 43;
        O12.HleiPrice = 100000;
        O12.HeliDetails = "can load mediam heavy weapons";
        O12.isLocked = PlayerPrefs.GetString(12 + "isLocked", "yes");
        O12.HeliTemp = "temp";
        HeliProps.Add(O12);

        HeliPropertiesVariables O13 = new HeliPropertiesVariables();
        O13.serial = 13;
        O13.HeliName = "Glider";
        O13.HeliLv = 1;
        O13.HeliHP = 1800;
        O13.HeliTopSpeed = 267;
        O13.HeliTurnRate = 43;
        O13.HleiPrice = 150000;
        O13.HeliDetails = "can load mediam heavy weapons";
        O13.isLocked = PlayerPrefs.GetString(13 + "isLocked", "yes");
        O13.HeliTemp = "temp";
        HeliProps.Add(O13);

        HeliPropertiesVariables O14 = new HeliPropertiesVariables();
        O14.serial = 14;
        O14.HeliName = "F-35A";
        O14.HeliLv = 1;
        O14.HeliHP = 1800;
        O14.HeliTopSpeed = 267;
        O14.HeliTurnRate = 43;
        O14.HleiPrice = 120000;
        O14.HeliDetails = "can load mediam heavy weapons";
        O14.isLocked = PlayerPrefs.GetString(14 + "isLocked", "yes");
        O14.HeliTemp = "temp";
        HeliProps.Add(O14);

        HeliPropertiesVariables O15 = new HeliPropertiesVariables();
        O15.serial = 15;
        O15.HeliName = "B-2 Spirit";
        O15.HeliLv = 1;
        O15.HeliHP = 1800;
        O15.HeliTopSpeed = 267;
        O15.HeliTurnRate = 43;
        O15.HleiPrice = 180000;
        O15.HeliDetails = "can load mediam heavy weapons";
        O15.isLocked = PlayerPrefs.GetString(15 + "isLocked", "yes");
        O15.HeliTemp = "temp";
        HeliProps.Add(O15);

        HeliPropertiesVariables O16 = new HeliPropertiesVariables();
        O16.serial = 16;
        O16.HeliName = "Northrop";
        O16.HeliLv = 1;
        O16.HeliHP = 1800;
        O16.HeliTopSpeed = 267;
        O16.HeliTurnRate = 43;
        O16.HleiPrice = 95000;
        O16.HeliDetails = "can load mediam heavy weapons";
        O16.isLocked = PlayerPrefs.GetString(16 + "isLocked", "yes");
        O16.HeliTemp = "temp";
        HeliProps.Add(O16);

        HeliPropertiesVariables O17 = new HeliPropertiesVariables();
        O17.serial = 17;
        O17.HeliName = "Thunderbolt";
        O17.HeliLv = 1;
        O17.HeliHP = 1800;
        O17.HeliTopSpeed = 267;
        O17.HeliTurnRate = 43;
        O17.HleiPrice = 110000;
        O17.HeliDetails = "can load mediam heavy weapons";
        O17.isLocked = PlayerPrefs.GetString(17 + "isLocked", "yes");
        O17.HeliTemp = "temp";
        HeliProps.Add(O17);

        HeliPropertiesVariables O18 = new HeliPropertiesVariables();
        O18.serial = 18;
        O18.HeliName = "Fighting Falcon";
        O18.HeliLv = 1;
        O18.HeliHP = 1800;
        O18.HeliTopSpeed = 267;
        O18.HeliTurnRate = 43;
        O18.HleiPrice = 250000;
        O18.HeliDetails = "can load mediam heavy weapons";
        O18.isLocked = PlayerPrefs.GetString(18 + "isLocked", "yes");
        O18.HeliTemp = "temp";
        HeliProps.Add(O18);

        HeliPropertiesVariables O19 = new HeliPropertiesVariables();
        O19.serial = 19;
        O19.HeliName = "Flicker";
        O19.HeliLv = 1;
        O19.HeliHP = 1800;
        O19.HeliTopSpeed = 267;
        O19.HeliTurnRate = 43;
        O19.HleiPrice = 15000;
        O19.HeliDetails = "can load mediam heavy weapons";
        O19.isLocked = PlayerPrefs.GetString(19 + "isLocked", "yes");
        O19.HeliTemp = "temp";
        HeliProps.Add(O19);

        HeliPropertiesVariables O20 = new HeliPropertiesVariables();
        O20.serial = 20;
        O20.HeliName = "Ralvario11";
        O20.HeliLv = 1;
        O20.HeliHP = 1800;
        O20.HeliTopSpeed = 267;
        O20.HeliTurnRate = 43;
        O20.HleiPrice = 60000;
        O20.HeliDetails = "can load mediam heavy weapons";
        O20.isLocked = PlayerPrefs.GetString(20 + "isLocked", "yes");
        O20.HeliTemp = "temp";
        HeliProps.Add(O20);

    }

  
  
}
