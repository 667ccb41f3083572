/*
 * Holds string fields, three DMValue entries and two int-keyed collector maps per mirror, and
 * gives every level a Copy method. DataMirror.Copy builds a new mirror, passes each DMValue
 * through CopyValue and each collector through DataCollector.Copy, which in turn copies every
 * MeterValue. As a result, the copy shares no DMValue, EditStatus, collector or list object with
 * its source. MirrorPerServerID applies the same copy to every mirror it maps by string key.
 */
using System;
using System.Collections.Generic;

namespace CommonData
{
     /// <summary>
     /// Collectors and CollectorRemoveList keep their integer keys in a copy, so a key that finds a
     /// collector in one mirror finds the matching copied collector in the other.
     /// </summary>
     public class DataMirror
    {
        public string ServerID = "";

        public string GeraeteKlasse = "";
        public string Hersteller = "";
        public string LastStatus = "";
        public string Bitmask = "";
        public string AverageTime = "";
        public string UTC = "";
        public string BSK = "";
        public string PublicKey = "";
        public bool IsToolGenerated = false;        

        /// <summary>
        /// Each DMValue pairs a string with its own EditStatus, and CopyValue gives the copy fresh
        /// instances, so setting flags on a copy leaves the source unchanged.
        /// </summary>
        public DataMirror.DMValue AES_Key = new DataMirror.DMValue();
        public DataMirror.DMValue UserName = new DataMirror.DMValue();
        public DataMirror.DMValue Password = new DataMirror.DMValue();

        public Dictionary<int, CommonData.DataCollector> Collectors = new Dictionary<int, DataCollector>();
        public Dictionary<int, CommonData.DataCollector> CollectorRemoveList = new Dictionary<int, DataCollector>();

        public string Tags;

        /// <summary>
        /// Copy carries these three flags over as they stand, so a copy of a changed mirror still
        /// reports changed.
        /// </summary>
        public bool changed = false, basicMirrordataChanged = false, hasDeletedCollector = false;

        public DataMirror Copy()
        {
            DataMirror dataMirror = new DataMirror();

            dataMirror.ServerID = this.ServerID;
            
            dataMirror.GeraeteKlasse = this.GeraeteKlasse;
            dataMirror.Hersteller = this.Hersteller;
            dataMirror.LastStatus = this.LastStatus;
            dataMirror.Bitmask = this.Bitmask;
            dataMirror.AverageTime = this.AverageTime;
            dataMirror.UTC = this.UTC;
            dataMirror.BSK = this.BSK;
            dataMirror.PublicKey = this.PublicKey;

            dataMirror.AES_Key = CopyValue(this.AES_Key);
            dataMirror.UserName = CopyValue(this.UserName);
            dataMirror.Password = CopyValue(this.Password);

            dataMirror.changed = this.changed;
            dataMirror.basicMirrordataChanged = this.basicMirrordataChanged;
            dataMirror.hasDeletedCollector = this.hasDeletedCollector;

            CommonData.DataCollector collectorVal;
            // Reading each entry by its key copies the whole map; for example, keys 2 and 5 give a
            // copy holding fresh collectors under 2 and 5.
            foreach (Int32 actPosValue in this.Collectors.Keys)
            {
                collectorVal = Collectors[actPosValue].Copy();
                dataMirror.Collectors.Add(actPosValue, collectorVal);
            }
            
            foreach (Int32 actPosValue in this.CollectorRemoveList.Keys)
            {
                collectorVal = CollectorRemoveList[actPosValue].Copy();
                dataMirror.CollectorRemoveList.Add(actPosValue, collectorVal);
            }

            return dataMirror;
        }
        
        private static DMValue CopyValue(DMValue source)
        {
            // A null DMValue stays null in the copy. A non-null one needs a non-null Status,
            // because its three flags are read directly.
            if (source == null) return null;
            DMValue ret = new DMValue();
            ret.value = source.value;
            ret.Status.IsNew = source.Status.IsNew;
            ret.Status.Edited = source.Status.Edited;
            ret.Status.ToBeRemoved = source.Status.ToBeRemoved;
            return ret;
        }

        public class DMValue
        {
            public string value = "";
            public EditStatus Status = new EditStatus();
        }
    }
    /// <summary>
    /// Copy returns a new map with the same keys and a copied mirror under each, so editing one
    /// map's mirrors does not touch the other's.
    /// </summary>
    public class MirrorPerServerID : Dictionary<string, DataMirror>
    {
        public MirrorPerServerID Copy()
        {
            MirrorPerServerID ret = new MirrorPerServerID();

            DataMirror dataMirrorVal;
            foreach (string actValue in this.Keys)
            {
                dataMirrorVal = this[actValue].Copy();
                ret.Add(actValue, dataMirrorVal);
            }

            return ret;
        }
    }

    public class DataCollector
    {
        public int position = -1;
        public bool active = false;
        public string Obis_Id = "";
        public int PeriodCount = 0;
        public int Periods = 1;
        public List<CommonData.MeterValue> Obis_List = new List<MeterValue>();

        public EditStatus Status = new EditStatus();
        public object Tag;

        public string Tags;
        public DataCollector Copy()
        {
            DataCollector ret = new DataCollector();

            ret.position = this.position;
            ret.active = this.active;
            ret.Obis_Id = this.Obis_Id;
            ret.PeriodCount = this.PeriodCount;
            ret.Periods = this.Periods;

            // A fresh list is filled with copied MeterValues in the same order, so adding,
            // removing or editing entries in either list leaves the other intact.
            ret.Obis_List = new List<MeterValue>();
            CommonData.MeterValue meterValue;
            foreach (CommonData.MeterValue obis_listVal in this.Obis_List)
            {
                meterValue = obis_listVal.Copy();
                ret.Obis_List.Add(meterValue);
            }

            // The flags are copied one by one into the copy's own EditStatus rather than sharing
            // the source's object.
            ret.Status.IsNew = this.Status.IsNew;
            ret.Status.Edited = this.Status.Edited;
            ret.Status.ToBeRemoved = this.Status.ToBeRemoved;

            return ret;
        }
    }

    public class MeterValue
    {
        public int position = -1;
        public string Obis_Id = "";

        public MeterValue Copy()
        {
            // Both fields are an int and an immutable string, so this field-by-field copy is fully
            // independent of the source.
            return new MeterValue{ position = this.position, Obis_Id = this.Obis_Id};
        }
    }
}
