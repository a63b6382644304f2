/*
 * Builds, once at start-up, static lookup tables that say which parameters each battery test step
 * type accepts, and then answers questions against them. StepMngInit fills four group sets
 * (protection, recording, jump condition, auxiliary) and, for every step type in the fixed type
 * list, three per-type sets: control, required and optional parameters. GetStepPrm hands a caller
 * the three sets for one type, and IsSupportStepPrm uses it to test whether a type accepts a
 * parameter in any of the three. Each set is a Dictionary whose key and value are the same enum
 * value, so only ContainsKey matters. StepMngInit must run exactly once and before any query,
 * because every table starts empty and is only ever appended to.
 */
using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// Holds only static state and static methods, so all callers in the process share one copy of
    /// every table. Nothing is filled until StepMngInit runs; before that GetStepPrm finds no
    /// entries, IsSupportStepPrm answers false for every pair, and the four group getters return
    /// empty dictionaries.
    /// </summary>
    class StepMng
    {
        /// <summary>
        /// The step types that StepMngInit visits, in the order it visits them. Only a type in this
        /// list can get control, required and optional entries, and only if the switch in
        /// StepMngInit has a non-default case for it. The list is appended to and never cleared, so
        /// a second StepMngInit call would visit every type twice.
        /// </summary>
        static List<EnumStepType> m_vcStepType = new List<EnumStepType>();

        /// <summary>
        /// Protection group set, keyed and valued by the same parameter so it works as a set.
        /// StepMngInit fills it from a fixed list and GetPrmPrt returns this same instance, so
        /// anything a caller adds or removes changes what every later caller sees.
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> m_mpPrmPrt = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();//保护条件参数
        /// <summary>
        /// Recording group set, filled by StepMngInit and returned as this same instance by
        /// GetPrmRcr. Some parameters here, such as ePos_PulsePrm and ePos_ConstomVarValue, also
        /// sit in the jump condition set, so one parameter can belong to several groups.
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> m_mpPrmRcr = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();//记录条件参数
        /// <summary>
        /// Jump condition group set, filled by StepMngInit and returned as this same instance by
        /// GetPrmCnd. It is independent of the per-type tables: nothing in this class checks a
        /// parameter against both, so being in this set says nothing about which step types accept
        /// it.
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> m_mpPrmCnd = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();//跳转条件参数 
        /// <summary>
        /// Auxiliary group set, filled by StepMngInit and returned as this same instance by
        /// GetPrmAux. It repeats aux entries that are also in the protection, jump condition and
        /// recording sets, and also holds two parameters that appear in no other set built here.
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> m_mpPrmAux = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();//跳转条件AUX参数

        /// <summary>
        /// Maps each step type to the set of parameters that control it. For example, stChgCurr
        /// maps to a set holding only ePos_CndCurr, and stCycle to ePos_CndBgnStepID and
        /// ePos_CndLoopCount. Types the switch sends to default get no key at all. Types with an
        /// empty case get a key with an empty set.
        /// </summary>
        public static Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> m_mpCntrlPrm = new Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>>(); //工步的参数列表
        /// <summary>
        /// Maps each step type to the parameters a step of that type must carry. In every case
        /// built here, each control parameter is also listed as required, but stRest is required to
        /// have ePos_CndTime while having no control parameter. Keys match m_mpCntrlPrm and
        /// m_mpOptional exactly, because all three are added together.
        /// </summary>
        public static Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> m_mpRequired = new Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>>();//工步的参数列表
        /// <summary>
        /// Maps each step type to the parameters it may carry. IsSupportStepPrm treats a parameter
        /// found here the same as one found in the control or required set. The inner sets are the
        /// ones StepMngInit built; GetStepPrm returns these instances rather than copies.
        /// </summary>
        public static Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> m_mpOptional = new Dictionary<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>>();//工步的参数列表

        /// <summary>
        /// 对工步参数管理进行初始化
        /// </summary>
        ///  
        public static void StepMngInit()
        {
            /*!< 工步类型 */
            m_vcStepType.Add(EnumStepType.stDChgCurr);//1,
             // The list order only decides the order in which the loop below builds entries.
             // Lookups are by key, so moving a type within the list does not change any answer.
             // Adding a type twice would make m_mpCntrlPrm.Add throw when the second copy is
             // reached.
             m_vcStepType.Add(EnumStepType.stChgCurr);//2,
             m_vcStepType.Add(EnumStepType.stRest);//3,
             m_vcStepType.Add(EnumStepType.stCycle);//4,
             m_vcStepType.Add(EnumStepType.stPause);//5,
             m_vcStepType.Add(EnumStepType.stStop );//6,
             // stDChgPulse, stChgPulse and stMixPulse have no case of their own in the switch
             // below, so they fall to default. They get no key in the three per-type tables, and
             // GetStepPrm then returns empty sets for them.
             m_vcStepType.Add(EnumStepType.stDChgPulse);//7,
             m_vcStepType.Add(EnumStepType.stChgPulse);//8,
             m_vcStepType.Add(EnumStepType.stMixPulse);//9,
             m_vcStepType.Add(EnumStepType.stMeasureRes );//10,
             m_vcStepType.Add(EnumStepType.stDChgPower );//11,
             m_vcStepType.Add(EnumStepType.stChgPower );//12,
             // stConstom is the only type whose case puts ePos_ConstomVarValue in control and
             // required rather than optional. Every other case that lists it at all lists it as
             // optional.
             m_vcStepType.Add(EnumStepType.stConstom );//13,
             // stSim gets two control parameters, ePos_CndVolt and ePos_SIMFileName. Its case adds
             // the second one after the whole optional list.
             m_vcStepType.Add(EnumStepType.stSim  );//14,
             m_vcStepType.Add(EnumStepType.stDChgVolt );//15,
             m_vcStepType.Add(EnumStepType.stChgVolt );//16,
             m_vcStepType.Add(EnumStepType.stDChgRes  );//17,
             m_vcStepType.Add(EnumStepType.stChgRes );//18,
             // stCycVolt and stPCCCV reach cases with empty bodies. They do get keys in all three
             // tables, but each key maps to an empty set, so IsSupportStepPrm answers false for
             // every parameter of these types.
             m_vcStepType.Add(EnumStepType.stCycVolt);//19,
             m_vcStepType.Add(EnumStepType.stChgCurrVolt);//20,
             m_vcStepType.Add(EnumStepType.stDChgCurrVolt);
             m_vcStepType.Add(EnumStepType.stPulse);
            m_vcStepType.Add(EnumStepType.stPCCCV);//23
            //工步公共参数 初始
            List<EnumStepPrmPos> vcPrmAssitCommon = new List<EnumStepPrmPos>();
             // The protection group is built in a temporary list first and copied into m_mpPrmPrt
             // below. The list must hold no repeats, because Dictionary.Add throws
             // ArgumentException on a key it already has. Thirty-eight entries are added here.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtVoltLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtCurrLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtDelayTime);
             // The aux protection limits added from here are also put into the auxiliary group
             // further down, so a caller asking either GetPrmPrt or GetPrmAux will find them.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtCurrUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtCurrLower);
             // The IRDC temperature limits and ePos_AuxPrtDelayTime are likewise repeated in the
             // auxiliary group. Most per-type cases also list them as optional, but stMeasureRes,
             // stPause and stPulse do not.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
             // ePos_PrtCapUpper is the one protection entry that every non-empty case except
             // stCycle and stPause also lists as optional.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_PrtCapUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);
             // The ePos_Telletia_ entries are used as they stand. Their bias, absolute and
             // percentage forms are grouped here with the other protection limits. Each per-type
             // case chooses its own subset of them: for example, stChgVolt takes the current bias
             // trio and stDChgCurr takes the voltage bias trio.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
             // The four cell limits follow the same pattern. They sit in the protection group, and
             // every charge, discharge, rest and simulation case lists them as optional.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_CellVoltUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_CellVoltLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_CellTmpUpper);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_CellTmpLower);
             // The two rest-current limits are put into the protection group, but no per-type case
             // lists them. Membership here therefore does not make IsSupportStepPrm answer true
             // for them with any step type.
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtRestCurrLower);
             vcPrmAssitCommon.Add(EnumStepPrmPos.ePos_Telletia_PrtRestCurrUpper);
            // The protection set is built by copying the list into the dictionary with each value
            // as both key and value. A second run of StepMngInit would hit a key that is already
            // present on the first Add and throw before anything else is rebuilt.
            for (int i = 0; i < vcPrmAssitCommon.Count; i++)
            {
                m_mpPrmPrt.Add(vcPrmAssitCommon[i], vcPrmAssitCommon[i]);
            }
            
            //跳转条件参数定义
            List<EnumStepPrmPos> vcPrmCndCommon = new List<EnumStepPrmPos>();
             // The jump condition group is built the same way: first a list, then a dictionary.
             // Forty-one entries are added, from the main stop conditions through the cycle and
             // jump fields, the aux conditions and the sixteen step conditions.
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndCurr);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndVolt );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndTime );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndCap);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndTempture );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndPower );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndResistance );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndStopCurr );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndStopVolt );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndVoltChange );
             // ePos_CndBgnStepID and ePos_CndLoopCount are the two parameters that stCycle below
             // uses as both control and required.
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndBgnStepID );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndLoopCount );
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndJumpLine );
             // The aux jump conditions from here through ePos_AuxCndCountLoop are also put into
             // the auxiliary group. ePos_AuxCndBgnStepID and ePos_AuxCndCountLoop are in both
             // groups but in no per-type case.
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndTemptureUpper);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndTemptureLower);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndVoltUpper);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndVoltLower);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndTime);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_AuxCndBgnStepID);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_AuxCndCountLoop);
             vcPrmCndCommon.Add( EnumStepPrmPos.ePos_CndEng);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_CndSingleVolt);
             // The sixteen numbered step conditions are all in this group. The charge, discharge,
             // rest, simulation and custom cases list all sixteen as optional, stCycle lists only
             // the first three, and stMeasureRes lists only the first.
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd1);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd2);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd3);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd4);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd5);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd6);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd7);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd8);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd9);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd10);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd11);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd12);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd13);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd14);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd15);
             vcPrmCndCommon.Add(EnumStepPrmPos.ePos_StepCnd16);
            // These three are also control parameters: ePos_PulsePrm for the stPulse case,
            // ePos_ConstomVarValue for stConstom and ePos_SIMFileName for stSim. Putting them into
            // the jump condition group as well lets GetPrmCnd callers see them.
            vcPrmCndCommon.Add(EnumStepPrmPos.ePos_PulsePrm);
            vcPrmCndCommon.Add(EnumStepPrmPos.ePos_ConstomVarValue);
            vcPrmCndCommon.Add(EnumStepPrmPos.ePos_SIMFileName);

            // The list is copied into m_mpPrmCnd. ArgumentException is thrown if the list holds
            // the same value twice or if the set was already filled by an earlier call.
            for (int i = 0; i < vcPrmCndCommon.Count; i++)
            {
                m_mpPrmCnd.Add(vcPrmCndCommon[i], vcPrmCndCommon[i]);
            }

            //记录条件参数定义
            List<EnumStepPrmPos> vcPrmRcrCommon = new List<EnumStepPrmPos>();
            // The recording group has thirteen entries. Although the two delta-voltage entries
            // have the Prt prefix, they are put here rather than in the protection group, so
            // GetPrmPrt callers will not see them.
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);//1
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_PrtDetalVolt);//2
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_RcrTimeInterval);//3
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_RcrCurrChange);//4
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_RcrVoltChange);//5
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_RcrTemptureChange);//6

            // The four aux recording intervals and changes are also repeated in the auxiliary
            // group below.
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);//7
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);//8
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);//9
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);//10
            // ePos_PulsePrm and ePos_ConstomVarValue are in both this set and the jump condition
            // set. Each dictionary is separate, so sharing a value across them cannot cause a
            // duplicate-key error.
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_PulsePrm); //11
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
            vcPrmRcrCommon.Add(EnumStepPrmPos.ePos_ConstomVarValue);

            // The list is copied into m_mpPrmRcr. A repeated value in the list would throw here.
            for (int i = 0; i < vcPrmRcrCommon.Count; i++)
            {
                m_mpPrmRcr.Add(vcPrmRcrCommon[i], vcPrmRcrCommon[i]);
            }

            //跳转条件AUX参数定义
            List<EnumStepPrmPos> vcPrmAuxCommon = new List<EnumStepPrmPos>();
            // The auxiliary group collects every aux parameter from the other three groups, and
            // adds ePos_Aux_DCRCnd and ePos_AuxCVVolt, which appear in no other set built in this
            // method. Twenty-one entries are added in total.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);

            // These are the same four aux protection limits that were added to the protection
            // group. They are added again here because each group is a separate dictionary.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);

            // The aux recording entries, followed by the aux jump time, start step and loop count
            // entries. The last three of these also appear in the jump condition group.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndTime);
             vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndBgnStepID);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCndCountLoop);


            // The IRDC temperature limits, aux delay time and aux diff voltage are repeated from
            // the protection group.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);
            // ePos_Aux_DCRCnd is added only to this group. No per-type case lists it, so
            // IsSupportStepPrm answers false for it with every step type.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_Aux_DCRCnd);

            // ePos_AuxCVVolt is likewise added to this group only, and no per-type case lists it.
            vcPrmAuxCommon.Add(EnumStepPrmPos.ePos_AuxCVVolt);



            // The list is copied into m_mpPrmAux. As with the other groups, any repeat throws
            // ArgumentException.
            for (int i = 0; i < vcPrmAuxCommon.Count; i++)
            {
                m_mpPrmAux.Add(vcPrmAuxCommon[i], vcPrmAuxCommon[i]);
            }


            // bRes records whether the current step type matched a case that should produce table
            // entries. Only default sets it to false.
            bool bRes = true;
            // These three lists are reused for every step type rather than reallocated. That is
            // only correct because their contents are copied into new dictionaries before the next
            // iteration clears them.
            List<EnumStepPrmPos> vcPrmControl = new List<EnumStepPrmPos>();
            List<EnumStepPrmPos> vcPrmRequired = new List<EnumStepPrmPos>();
            List<EnumStepPrmPos> vcPrmOptional = new List<EnumStepPrmPos>();

            // This loop visits each step type in m_vcStepType once. With the twenty-three types
            // listed, twenty reach a non-default case, so each of the three per-type tables ends
            // up with twenty keys.
            for (int i = 0; i < m_vcStepType.Count; i++)
            {
                // bRes must be reset here, or a type sent to default would leave it false and stop
                // every later type from being stored.
                bRes = true;

                // The lists are cleared so that one type's parameters do not carry over into the
                // next type's sets. Stored sets are unaffected, because they are separate
                // dictionaries built from the lists.
                vcPrmControl.Clear();
                vcPrmRequired.Clear();
                vcPrmOptional.Clear();
                // Each case fills only the lists it needs. A list left empty becomes an empty set
                // for that type, which is how stRest gets no control parameter and stPause gets
                // neither a control nor a required one.
                switch (m_vcStepType[i])
                {
                    // For constant-current charge, current is the only control and required
                    // parameter. Voltage, time, capacity, temperature, voltage change and energy
                    // appear only as optional limits. In a worked check,
                    // IsSupportStepPrm(stChgCurr, ePos_CndCurr) finds the control set and returns
                    // true, while ePos_CndPower is in none of the three sets, so it returns false.
                    case EnumStepType.stChgCurr: //恒流充电
                        {
                            // The control list gets ePos_CndCurr, and the required list repeats it
                            // on the next lines. The two sets are separate dictionaries, so the
                            // same key in both causes no conflict.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndCurr);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndCurr);
                            // Optional entries start here. Within this one list each value must
                            // appear once, because the copy loop below uses Dictionary.Add, and a
                            // repeat would throw and abort the rest of initialisation.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            // ePos_CndVoltChange is optional for stChgCurr, stChgCurrVolt,
                            // stDChgCurrVolt and stConstom. The other current, voltage, power and
                            // resistance cases do not list it.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            // The three plateau voltages are optional for every charge, discharge,
                            // power, resistance, simulation and custom case, and for stPulse.
                            // stRest, stCycle, stMeasureRes and stPause do not list them.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            // ePos_CndEng and ePos_CndSingleVolt are optional here but not for
                            // stRest, so for stRest IsSupportStepPrm answers false for both.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            // The charge-side extras start here: ePos_Telletia_CCTime, the PrtVolt
                            // upper and lower limits, and the three CVSpeedSetting values. The
                            // discharge cases use DCVDescendSetting values in place of
                            // CVSpeedSetting.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            // All sixteen step conditions are optional. A caller that checks one
                            // of them with IsSupportStepPrm finds it in the optional set for this
                            // type.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            // Almost every case ends with ePos_StepFlag, ePos_dRatedCap and
                            // ePos_ConstomVarValue as optional. stSim lists none of these three,
                            // and stCycle, stMeasureRes, stPause and stPulse list only the first
                            // two.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // Constant-current discharge matches stChgCurr for control and required, with
                    // ePos_CndCurr only. Its optional list drops ePos_CndVoltChange,
                    // ePos_AuxPrtDiffVolt, ePos_Telletia_CCTime and the CVSpeedSetting trio, and
                    // adds the discharge descend settings.
                    case EnumStepType.stDChgCurr://恒流放电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndCurr);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            // The DCVDescendSetting trio is listed for the discharge,
                            // discharge-power, discharge-resistance, discharge-voltage and
                            // simulation cases. It is also listed for stDChgCurrVolt.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            // The DCVCapDescendSetting trio is added in the same discharge-side
                            // cases. The charge-side cases use the CVCapSpeedSetting trio instead.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For constant-voltage charge, voltage is the control and required parameter,
                    // and current becomes an optional limit. This reverses the roles that
                    // stChgCurr gives to the same two parameters.
                    case EnumStepType.stChgVolt: //恒压充电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndVolt);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndVolt);
                            // Because ePos_CndCurr is only optional here,
                            // IsSupportStepPrm(stChgVolt, ePos_CndCurr) still returns true, but a
                            // caller reading the required set for stChgVolt will not find it.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            // The current bias trio and ePos_Telletia_CurrRiseErrorCount are listed
                            // here. This case has no voltage bias entries and no Telletia PrtVolt
                            // upper or lower limits.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CurrRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            // The CVCapSpeedSetting trio appears in the charge cases that keep
                            // voltage or power fixed: stChgVolt, stChgPower and stChgRes.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For rest, nothing is driven, so the control list stays empty and its stored
                    // set is empty. Time is the one required parameter, and the optional lists
                    // cover only protection, recording, aux, cell and step condition entries.
                    case EnumStepType.stRest://静置
                        {
                            // ePos_CndTime goes into the required list only.
                            // IsSupportStepPrm(stRest, ePos_CndTime) therefore skips the empty
                            // control set, finds the key in the required set and returns true.
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt

                            // For rest, the Telletia entries are limited to the voltage limits,
                            // jump value, PO voltage, capacity multiple and voltage inspection.
                            // There are no bias, percentage or speed settings.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For cycle, the two loop fields are both control and required. The optional
                    // set has six entries: the first three step conditions, ePos_CndLoopLayer,
                    // ePos_StepFlag and ePos_dRatedCap. Asking about ePos_StepCnd4 for stCycle
                    // therefore returns false.
                    case EnumStepType.stCycle://循环
                        {
                            // Two control parameters are added, so stCycle has a control set with
                            // two keys. Order within the list does not affect lookups.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndBgnStepID);
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndLoopCount);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndBgnStepID);
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndLoopCount);
                            // Only step conditions 1 to 3 are optional for stCycle, unlike the
                            // sixteen allowed for the charge and discharge cases.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            // ePos_CndLoopLayer is listed by no other case, so stCycle is the only
                            // type for which IsSupportStepPrm returns true for it.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndLoopLayer);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                        }
                        break;
                    // For constant-current then constant-voltage charge, both current and voltage
                    // are control and required. The stop current and voltage change are optional
                    // ways to end the step.
                    case EnumStepType.stChgCurrVolt://先恒流充电再恒压充电
                        {
                            // This and the stDChgCurrVolt and stConstom cases are the ones besides
                            // stCycle and stSim that put two keys in a control set. Here both keys
                            // are added before the required list.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndVolt);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            // ePos_CndStopCurr is optional only here and in stDChgCurrVolt. No
                            // other case lists it, so for any other type IsSupportStepPrm returns
                            // false for it.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndStopCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For constant-power discharge, power is the control and required parameter.
                    // Current and voltage move into the optional limits, as in the resistance
                    // cases.
                    case EnumStepType.stDChgPower://恒功率放电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndPower);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndPower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            // The RecordSetting trio is listed for the power, resistance,
                            // discharge-voltage, simulation and stDChgCurrVolt cases, but not for
                            // the current-only, voltage-charge, rest or custom cases.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For constant-power charge, the set mirrors stDChgPower, but with the
                    // charge-side speed settings in place of the descend settings. It also adds
                    // ePos_Telletia_CurrRiseErrorCount.
                    case EnumStepType.stChgPower://恒功率充电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndPower);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndPower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            // This case lists both rise error counts, current and voltage.
                            // stChgVolt lists only the current one, and stDChgPower lists only the
                            // voltage one.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CurrRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For discharge at a set resistance, ePos_CndResistance is the control and
                    // required parameter. The optional list matches stDChgPower entry for entry.
                    case EnumStepType.stDChgRes:
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndResistance);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndResistance);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // The charge counterpart uses the same control and required parameter,
                    // ePos_CndResistance. Its optional list matches stChgPower entry for entry.
                    case EnumStepType.stChgRes:
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndResistance);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndResistance);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CurrRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For resistance measurement, ePos_DCRPrm is the only control and required
                    // parameter, and the optional set is small. It has eleven entries, with no
                    // temperature limits and no aux entries, so for example ePos_PrtTemptureUpper
                    // returns false for stMeasureRes.
                    case EnumStepType.stMeasureRes://测量电阻
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_DCRPrm);
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_DCRPrm);

                            // Only ePos_StepCnd1 of the sixteen step conditions is optional here.
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                        }
                        break;
                    // For pause, the control and required sets are empty and the optional set
                    // holds only ePos_StepFlag and ePos_dRatedCap. Any other parameter asked about
                    // for stPause returns false.
                    case EnumStepType.stPause://!< 暂停
                        {
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                        }
                        break;
                    // When the switch sees stPulse, ePos_PulsePrm becomes both required and
                    // control. The optional set then has thirteen entries: voltage limits, delay
                    // time, plateau voltages, aux temperature and voltage limits, capacity limit,
                    // flag and rated capacity.
                    case EnumStepType.stPulse:// 脉冲
                        {
                            // The required entry is added before the control entry here, the
                            // reverse of the other cases. Each list is copied into its own
                            // dictionary, so the order has no effect.
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_PulsePrm);
                            vcPrmControl.Add(EnumStepPrmPos.ePos_PulsePrm);//脉冲参数

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                        }
                        break;
                    // For the simulation step, the control and required sets each hold
                    // ePos_CndVolt and ePos_SIMFileName. The optional list has no current
                    // protection limits and no ePos_StepFlag, ePos_dRatedCap or
                    // ePos_ConstomVarValue, so IsSupportStepPrm(stSim, ePos_StepFlag) returns
                    // false.
                    case EnumStepType.stSim://!仿真工步
                        {
                            // ePos_CndVolt is the first control key for stSim. The second,
                            // ePos_SIMFileName, is added at the end of the case.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndVolt);//仿真电压值

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            // The file name is appended to the control and required lists only
                            // after the long optional list. Because lists are turned into sets
                            // afterwards, the position makes no difference to any lookup.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_SIMFileName);//fiename
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_SIMFileName);
                        }
                        break;
                    // For constant-voltage discharge, voltage is the control and required
                    // parameter. Like stSim, the optional list has no ePos_PrtCurrUpper or
                    // ePos_PrtCurrLower and uses the current bias trio rather than the voltage
                    // bias trio.
                    case EnumStepType.stDChgVolt://恒压放电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndVolt);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // When the switch sees stDChgCurrVolt, current and voltage are both control
                    // and required, mirroring stChgCurrVolt. The optional list uses the discharge
                    // descend settings and both bias trios.
                    case EnumStepType.stDChgCurrVolt://先恒流放电再恒压放电
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndVolt);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndStopCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RecordSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For the custom step, both ePos_CndCurr and ePos_ConstomVarValue are control
                    // and required, with voltage and the other limits optional. The custom value
                    // is added at the end of the case, after the optional list.
                    case EnumStepType.stConstom://！用户自定义公式
                        {
                            vcPrmControl.Add(EnumStepPrmPos.ePos_CndCurr);

                            vcPrmRequired.Add(EnumStepPrmPos.ePos_CndCurr);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndCap);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndTempture);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCurrLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVoltTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtDetalVolt);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PlatVolt3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTimeInterval);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrCurrChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrVoltChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxRcrTemptureChange);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxCndTime);

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDelayTime);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_PrtCapUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndEng);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CndSingleVolt);//per volt 20190912
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_AuxPrtDiffVolt);//20190913 aux diff volt
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CCTime);//20190913 telletia
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias1);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltBias3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltAbs);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltJumpValue);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_POVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_CapMult);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellVoltLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpUpper);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_CellTmpLower);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd1);//20190914
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd2);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd3);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd4);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd5);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd6);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd7);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd8);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd9);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd10);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd11);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd12);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd13);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd14);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd15);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepCnd16);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_RcrResistanceChange);//12

                            vcPrmOptional.Add(EnumStepPrmPos.ePos_StepFlag);
                            vcPrmOptional.Add(EnumStepPrmPos.ePos_dRatedCap);
                            // ePos_ConstomVarValue goes into control and required here but not
                            // into optional, so it is in exactly two of the three sets for
                            // stConstom.
                            vcPrmControl.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                            vcPrmRequired.Add(EnumStepPrmPos.ePos_ConstomVarValue);
                        }
                        break;
                    // For stop, the case body is empty. The type still gets a key in each table,
                    // but with an empty set, so every IsSupportStepPrm query for stStop returns
                    // false.
                    case EnumStepType.stStop:
                        {

                        }
                        break;
                    case EnumStepType.stCycVolt:
                        {
                        }
                        break;
                    // stLCCCCV, like the other empty cases, would store three empty sets if the
                    // loop reached it.
                    case EnumStepType.stLCCCCV:
                        {
                        }
                        break;
                    case EnumStepType.stPCCCV:
                        {
                        }
                        break;
                    // Any step type without a case of its own lands here. bRes becomes false, so
                    // no key is added for that type and GetStepPrm will find nothing for it.
                    default:
                        {
                            bRes = false;                            
                        }
                        break;
                }
                // Only a matched type is stored. Skipping the Add calls for unmatched types is
                // what keeps them absent, rather than present with empty sets.
                if (bRes)
                {
                    // New dictionaries are created for every type, so each type owns its own sets.
                    // Reusing one dictionary would make every type share the last type's contents
                    // once the lists are cleared.
                    Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpControl = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();
                    Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpRequired = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();
                    Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpOptional = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();

                    // Each list is copied into its dictionary with the value as both key and
                    // value. A repeated value within one list would make Add throw
                    // ArgumentException and abort initialisation partway through the types.
                    for (int j = 0; j < vcPrmControl.Count; j++)
                    {
                        mpControl.Add(vcPrmControl[j], vcPrmControl[j]);
                    }
                    for (int j = 0; j < vcPrmRequired.Count; j++)
                    {
                        mpRequired.Add(vcPrmRequired[j], vcPrmRequired[j]);
                    }
                    for (int j = 0; j < vcPrmOptional.Count; j++)
                    {
                        mpOptional.Add(vcPrmOptional[j], vcPrmOptional[j]);
                    }

                    // The three Add calls run together, so a type is in all three tables or in
                    // none. A type appearing twice in m_vcStepType would throw on this first Add.
                    m_mpCntrlPrm.Add(m_vcStepType[i], mpControl);
                    m_mpRequired.Add(m_vcStepType[i], mpRequired);
                    m_mpOptional.Add(m_vcStepType[i], mpOptional);
                }
            }
        }

        /// <summary>
        /// 获取工步支持参数列表
        /// </summary>
        public static bool
            GetStepPrm(EnumStepType eStepType, ref Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpCntrlPrm, ref Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpRequired, ref Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpOptional)
        {
            // The caller's dictionary is emptied before the search. If no key matches, the caller
            // is left with its own, now-empty dictionary, which is what happens for types sent to
            // default or when StepMngInit has not run.
            mpCntrlPrm.Clear();
            // The table is scanned pair by pair rather than looked up by key. Keys are unique, so
            // at most one pair matches, and the loop stops at the first match.
            foreach (KeyValuePair<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> pair in m_mpCntrlPrm)
            {
                if (eStepType == pair.Key)
                {
                    // The ref parameter is repointed to the stored set itself, not a copy. After
                    // the call, the caller and the table hold the same instance.
                    mpCntrlPrm = pair.Value;
                    break;
                }
            }

            // The same clear-then-search is done for the required table, independently. If a type
            // were in one table and not another, each result would reflect that separately. Built
            // as it is, all three tables share their keys.
            mpRequired.Clear();
            foreach (KeyValuePair<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> pair in m_mpRequired)
            {
                if (eStepType == pair.Key)
                {
                    mpRequired = pair.Value;
                    break;
                }
            }

            // The optional table gets the same treatment. For stPause, for example, the caller
            // ends with empty control and required sets and a two-entry optional set.
            mpOptional.Clear();
            foreach (KeyValuePair<EnumStepType, Dictionary<EnumStepPrmPos, EnumStepPrmPos>> pair in m_mpOptional)
            {
                if (eStepType == pair.Key)
                {
                    mpOptional = pair.Value;
                    break;
                }
            }

            // The result is true in every case. Absence of a type shows only as empty sets, so
            // callers must check the dictionaries rather than the return value.
            return true;
        }

        /// <summary>
        /// 判断工步是否支持该参数
        /// </summary>
        public static bool
            IsSupportStepPrm(EnumStepType eStepType, EnumStepPrmPos eStepPrmPos)
        {
            // Fresh throwaway dictionaries are passed in, so the Clear calls inside GetStepPrm
            // empty only these local objects. After the call, the variables point at the stored
            // sets when the type is found.
            Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpCntrlPrm = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();
            Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpRequired = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();
            Dictionary<EnumStepPrmPos, EnumStepPrmPos> mpOptional = new Dictionary<EnumStepPrmPos, EnumStepPrmPos>();
            // After this call, for a known type, the three variables refer to the stored per-type
            // sets. For an unknown type, they still refer to the empty local dictionaries.
            GetStepPrm(eStepType,
                ref mpCntrlPrm,
                 ref mpRequired,
                 ref mpOptional);
            // The three sets are checked in turn, and a hit in any of them means the parameter is
            // supported. The order affects only how soon the method returns, not the answer. For
            // stChgCurr and ePos_CndCurr, the first check already succeeds.
            if (mpCntrlPrm.ContainsKey(eStepPrmPos))
            {
                return true;
            }
            // This catches parameters that are required but not control, such as ePos_CndTime for
            // stRest, whose control set is empty.
            if (mpRequired.ContainsKey(eStepPrmPos))
            {
                return true;
            }
            // Most parameters are found here. For example, ePos_CndVolt for stChgCurr is in
            // neither the control set nor the required set, only in the optional one.
            if (mpOptional.ContainsKey(eStepPrmPos))
            {
                return true;
            }

            // This is reached when the parameter is in none of the three sets. That includes every
            // parameter for an empty-case type such as stStop, and every query made before
            // StepMngInit has run.
            return false;
        }
        /// <summary>
        /// 获取工步记录条件参数
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> GetPrmRcr()
        {
            // The shared recording set is returned as is, not a copy. Its thirteen entries are
            // present only after StepMngInit has run.
            return m_mpPrmRcr;
        }

        /// <summary>
        /// 获取工步保护条件参数
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> GetPrmPrt()
        {
            // The shared protection set with its thirty-eight entries is returned. Changes a
            // caller makes to it change the set for every other caller.
            return m_mpPrmPrt;
        }

        /// <summary>
        /// 获取工步跳转条件参数
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> GetPrmCnd()
        {
            // The shared jump condition set is returned. Its forty-one entries include the sixteen
            // step conditions and the pulse, custom value and simulation file name parameters.
            return m_mpPrmCnd;
        }


        /// <summary>
        /// 获取工步辅助跳转条件参数
        /// </summary>
        public static Dictionary<EnumStepPrmPos, EnumStepPrmPos> GetPrmAux()
        {
            // The shared auxiliary set with its twenty-one entries is returned. It is empty until
            // StepMngInit has run.
            return m_mpPrmAux;
        }

    }
}
