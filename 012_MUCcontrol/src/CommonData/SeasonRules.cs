using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The device's switching programs (Saison- und Regelverwaltung), each entry keyed by its OBIS
    /// number ("prefix" + two hex digits of its index): the rule sets (RuleList) with their server
    /// IDs and season programs, a season program's tariffs and day programs, a day program's rules
    /// with their actions, and the rule and action definitions (RuleDefineList, ActionList) those
    /// refer to. Status says what is to be written back (new, edited, to be removed); Attention
    /// keeps the "EMPTY"/"ATTENTION" marker of a read.
    /// </summary>
    public class ObisKeyedList<T> : Dictionary<string, T>
    {
        public string Attention = "";

        /// <summary>
        /// The smallest index 1..254 whose OBIS number prefix + index (two hex digits) is not a key
        /// yet, -1 when all are taken.
        /// </summary>
        public int getNextFreeNN(string prefix)
        {
            return NextFree(this, prefix);
        }

        internal static int NextFree<V>(Dictionary<string, V> list, string prefix)
        {
            for (int nn = 1; nn < 0xFF; nn++)
            {
                if (!list.ContainsKey(prefix + nn.ToString("X2"))) return nn;
            }
            return -1;
        }
    }

    public class RuleList : ObisKeyedList<RuleParameters> { }
    public class ActionList : ObisKeyedList<ActionProperty> { }
    public class RuleDefineList : ObisKeyedList<RuleDefinition> { }

    /// <summary>
    /// A rule set: its program number (Freitext, hex), the server IDs it applies to and its season
    /// programs.
    /// </summary>
    public class RuleParameters
    {
        public int index = -1;
        public string Obis_Id = "";
        public string Freitext = "";
        public string Attention = "";
        public EditStatus Status = new EditStatus();
        public Dictionary<string, RuleSetServerId> ServerIdList = new Dictionary<string, RuleSetServerId>();
        public Dictionary<string, SeasonProgramm> SeasonProgList = new Dictionary<string, SeasonProgramm>();

        public int getNextFreeServerId_NN(string prefix)
        {
            return ObisKeyedList<RuleSetServerId>.NextFree(ServerIdList, prefix);
        }

        public int getNextFreeSeasonProg_NN(string prefix)
        {
            return ObisKeyedList<SeasonProgramm>.NextFree(SeasonProgList, prefix);
        }
    }

    public class RuleSetServerId
    {
        public int index = -1;
        public string Obis_Id = "";
        public string ServerId = "";
        public EditStatus Status = new EditStatus();
    }

    /// <summary>
    /// A season program: from Startzeitpunkt (UTC seconds) on, once (Einzelaktion) or repeated, its
    /// tariff prices and day programs.
    /// </summary>
    public class SeasonProgramm
    {
        public int index = -1;
        public string Obis_Id = "";
        public string Attention = "";
        public EditStatus Status = new EditStatus();
        public uint Startzeitpunkt;
        public bool Einzelaktion;
        public Dictionary<string, TarifPreisKombination> TarifPreisListe = new Dictionary<string, TarifPreisKombination>();
        public Dictionary<string, Tagesprogramm> TagesprogrammListe = new Dictionary<string, Tagesprogramm>();
        /// <summary>
        /// The counts of the last countTarifPreisListe / countTagesprogrammListe (the chart's
        /// tooltip shows them).
        /// </summary>
        public int tarifPreisListeCount;
        public int tagesprogrammListeCount;

        /// <summary>
        /// Counts the tariffs not marked for removal into tarifPreisListeCount.
        /// </summary>
        public int countTarifPreisListe()
        {
            int n = 0;
            foreach (TarifPreisKombination t in TarifPreisListe.Values) if (!t.Status.ToBeRemoved) n++;
            tarifPreisListeCount = n;
            return n;
        }

        /// <summary>
        /// Counts the day programs not marked for removal into tagesprogrammListeCount.
        /// </summary>
        public int countTagesprogrammListe()
        {
            int n = 0;
            foreach (Tagesprogramm t in TagesprogrammListe.Values) if (!t.Status.ToBeRemoved) n++;
            tagesprogrammListeCount = n;
            return n;
        }

        public int getNextFreeTarifPreisKombination_NN(string prefix)
        {
            return ObisKeyedList<TarifPreisKombination>.NextFree(TarifPreisListe, prefix);
        }

        public int getNextFreeTagesprogramm_NN(string prefix)
        {
            return ObisKeyedList<Tagesprogramm>.NextFree(TagesprogrammListe, prefix);
        }
    }

    /// <summary>
    /// A tariff number and its price (a period entry: value * 10^scaler).
    /// </summary>
    public class TarifPreisKombination
    {
        public int index = -1;
        public string Obis_Id = "";
        public string Tarifnummer = "";
        public PeriodEntry Preis = new PeriodEntry();
        public EditStatus Status = new EditStatus();
    }

    /// <summary>
    /// A day program: the day it applies to (DefinitionType 0x8181C7A00DFF weekdays in WochenTag,
    /// 0x8181C7A00EFF a fixed date in Datum, 0x8181C7A00FFF a reference day in Referenz), its
    /// priority and its rules with their actions.
    /// </summary>
    public class Tagesprogramm
    {
        public int index = -1;
        public string Obis_Id = "";
        public string Attention = "";
        public EditStatus Status = new EditStatus();
        public uint TagesPrio;
        public string DefinitionType = "";
        public Tag_Wochentag WochenTag = new Tag_Wochentag();
        public Tag_Datum Datum = new Tag_Datum();
        public Tag_Referenz Referenz = new Tag_Referenz();
        public Dictionary<string, RegelUndAktionslisten> ListeRegelnAktionen = new Dictionary<string, RegelUndAktionslisten>();

        /// <summary>
        /// The number of rule/action lists, with or without those marked for removal.
        /// </summary>
        public int getRegelUndAktionslistenCount(bool withRemoved)
        {
            int n = 0;
            foreach (RegelUndAktionslisten r in ListeRegelnAktionen.Values) if (withRemoved || !r.Status.ToBeRemoved) n++;
            return n;
        }

        public int getNextFreeRegelAktion_NN(string prefix)
        {
            return ObisKeyedList<RegelUndAktionslisten>.NextFree(ListeRegelnAktionen, prefix);
        }
    }

    /// <summary>
    /// A fixed date: value in UTC seconds, subtype the SML time choice it is written with.
    /// </summary>
    public class Tag_Datum
    {
        public uint value;
        public string subtype = "2";
    }

    /// <summary>
    /// A reference day (Referenz.Bedeutung 1 start of month ... 9 day of prayer and repentance) in
    /// the months set in Referenz.Zeitpunkt (bit 0 January ... bit 11 December), moved by Offset
    /// days.
    /// </summary>
    public class Tag_Referenz
    {
        public int Offset;
        public Referenzzeitpunkt Referenz = new Referenzzeitpunkt();

        public class Referenzzeitpunkt
        {
            public uint Bedeutung;
            public uint Zeitpunkt;
        }
    }

    /// <summary>
    /// A rule of a day program (Regel: the OBIS number of its rule definition) and the actions it
    /// triggers.
    /// </summary>
    public class RegelUndAktionslisten
    {
        public int index = -1;
        public string Obis_Id = "";
        public string Regel = "";
        public EditStatus Status = new EditStatus();
        public Dictionary<string, RegelAktion> ListeAktionen = new Dictionary<string, RegelAktion>();

        /// <summary>
        /// The number of actions, with or without those marked for removal.
        /// </summary>
        public int getListeAktionenCount(bool withRemoved)
        {
            int n = 0;
            foreach (RegelAktion a in ListeAktionen.Values) if (withRemoved || !a.Status.ToBeRemoved) n++;
            return n;
        }

        public int getNextFreeAktion_NN(string prefix)
        {
            return ObisKeyedList<RegelAktion>.NextFree(ListeAktionen, prefix);
        }
    }

    /// <summary>
    /// One action of a rule (AktionId: the OBIS number of its action definition).
    /// </summary>
    public class RegelAktion
    {
        public int index = -1;
        public string Obis_Id = "";
        public string AktionId = "";
        public EditStatus Status = new EditStatus();
    }

    public enum ThresholdCondition { EqualToUpper = 0, LargerThanUpper = 1, SmallerThanLower = 2, EqualLargerUpper = 3, EqualSmallerLower = 4 }
    public enum StateOfArtSignal { RisingSlope = 1, FallingSlope = 2, InputstateActive = 3, InputstateInactive = 4 }

    /// <summary>
    /// A rule definition; only the part of its RuleType is used. Tag: its label in the rule lists.
    /// </summary>
    public class RuleDefinition
    {
        /// <summary>
        /// The RuleType codes (the pages set and switch on the numbers).
        /// </summary>
        public static class eRuleType
        {
            public const int Static = 0;
            public const int Timed = 1;
            public const int Signalinput = 2;
            public const int Threshold = 3;
        }

        public int index = -1;
        public string Obis_Id = "";
        public EditStatus Status = new EditStatus();
        public int RuleType;
        public object Tag;
        public Threshold rDef_Threashold = new Threshold();
        public SignalInput rDef_SignalInput = new SignalInput();
        public Static rDef_Static = new Static();
        public Timed rDef_Timed = new Timed();

        /// <summary>
        /// Fires while the value of ObjName (of ServerId) meets Condition (ThresholdCondition)
        /// against the thresholds.
        /// </summary>
        public class Threshold
        {
            public string ServerId = "";
            public string ObjName = "";
            public PeriodEntry UpperThreshold = new PeriodEntry();
            public PeriodEntry LowerThreshold = new PeriodEntry();
            public uint Condition;
        }

        /// <summary>
        /// Fires on the input ObjName (of ServerId) as Flank_StateOfArt (StateOfArtSignal) says.
        /// </summary>
        public class SignalInput
        {
            public string ServerId = "";
            public string ObjName = "";
            public uint Flank_StateOfArt;
        }

        public class Static
        {
            public bool StatisticResult;
        }

        /// <summary>
        /// Fires from TriggerTimeValue to ResetTimeValue (seconds of the day).
        /// </summary>
        public class Timed
        {
            public uint TriggerTimeValue;
            public uint ResetTimeValue;
            public string TriggerTimeSubtype = "2";
            public string ResetTimeSubtype = "2";
        }
    }

    /// <summary>
    /// An action definition; ActionType 0x8181C7A016FF switches a register on or off. Tag: its
    /// label in the action lists.
    /// </summary>
    public class ActionProperty
    {
        public int index = -1;
        public string Obis_Id = "";
        public string ActionType = "";
        public EditStatus Status = new EditStatus();
        public object Tag;
        public RegOnOff RegisterOnOff = new RegOnOff();

        /// <summary>
        /// The register switched: RegType 0x8181C7A01CFF an external register, 0x8181C7A01DFF the
        /// total and tariff registers of an EDL40 meter.
        /// </summary>
        public class RegOnOff
        {
            public string RegType = "";
            public Extern RegisterExtern = new Extern();
            public EDL40 RegisterEDL40 = new EDL40();

            public class Extern
            {
                public string ServerId = "";
                public string Name = "";
                public uint TarifInformation;
                public uint RetriggerPeriod;
            }

            public class EDL40
            {
                public string ServerId = "";
                public string NameTotalReg = "";
                public string NameTarifReg = "";
            }
        }
    }
}
