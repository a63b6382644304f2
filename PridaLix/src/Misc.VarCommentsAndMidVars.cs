/*
 * Turns enum values into display text: TagID_Certain members become comment strings fetched from
 * multLangMng through a paired EnumLangID key, and the 64 EnumeInterMediateVarType members become
 * numbered labels, once in Chinese text and once in English. All three methods are static and keep
 * no state, so they can be called in any order. Each runs one switch that assigns a local string
 * and returns it once, and each has a default branch with a fixed fallback for values that have no
 * case. Only the TagID_Certain text depends on what multLangMng returns; the intermediate-variable
 * labels are literals.
 */
using System.Net.Sockets;
using System.Windows.Forms;

namespace PridaLix {
    partial class Misc {
        /// <summary>
        /// Returns the comment text for one TagID_Certain member by looking up its paired
        /// EnumLangID key in multLangMng. This switch is the only link between the two enums. A
        /// member added to TagID_Certain without a case here reaches the default and yields the
        /// literal "Var_Valid", not looked-up text. For example, eID_Certain_nUnitID matches the
        /// second case and returns whatever GetLangStr gives for
        /// EnumLangID.BuildTest_CertainnUnitIDComment.
        /// </summary>
        public static string CertainVarCommentToEStr(TagID_Certain eCertainVarID)
        {
            // The empty start value is never returned, because every branch of the switch below,
            // default included, overwrites it before the single return.
            string sStr = "";
            // Matching is by enum value. A named member with no case, or an integer cast to
            // TagID_Certain that matches no named member, goes to the default branch instead of
            // throwing.
            switch (eCertainVarID)
            {
                // From nAlias onward most keys are spelled as BuildTest_Certain, then the member
                // name after eID_Certain_, then Comment. For example, nAlias reads
                // BuildTest_CertainnAliasComment. Several cases further down do not follow this
                // spelling, so find a pair by reading its case, not by building the key name from
                // the member.
                case TagID_Certain.eID_Certain_nAlias:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnAliasComment); 
                    break;
                case TagID_Certain.eID_Certain_nUnitID:                     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnUnitIDComment); 
                    break;
                case TagID_Certain.eID_Certain_nChlID:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnChlIDComment); 
                    break;
                case TagID_Certain.eID_Certain_nType:                       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnTypeComment); 
                    break;
                // The count, step, status, serial and code members each read exactly one key. Case
                // order has no effect on the result, because each case ends in break and the
                // compiler rejects the same member listed twice.
                case TagID_Certain.eID_Certain_nSlaveCnt:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnSlaveCntComment); 
                    break;
                case TagID_Certain.eID_Certain_nStepCnt:                    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnStepCntComment); 
                    break;
                case TagID_Certain.eID_Certain_nStepID:                     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnStepIDComment); 
                    break;
                case TagID_Certain.eID_Certain_nStepType:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnStepTypeComment); 
                    break;
                case TagID_Certain.eID_Certain_nWorkStatus:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnWorkStatusComment); 
                    break;
                case TagID_Certain.eID_Certain_nTestID:                     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnTestIDComment); 
                    break;
                case TagID_Certain.eID_Certain_nDataSerial:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnDataSerialComment); 
                    break;
                case TagID_Certain.eID_Certain_nProtectCode:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnProtectCodeComment); 
                    break;
                case TagID_Certain.eID_Certain_nWarningCode:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnWarningCodeComment); 
                    break;
                case TagID_Certain.eID_Certain_nPulseCnt:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnPulseCntComment); 
                    break;
                // The s-prefixed members each read their own key and return a string like every
                // other case. The string does not carry the member's prefix letter, so callers
                // cannot tell from the text which kind of member they passed.
                case TagID_Certain.eID_Certain_sBreakPoint:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainsBreakPointComment); 
                    break;
                // sRunTimer is paired here with the key spelled with StepTimer. Because the
                // pairing is set only by this line, renaming either the member or the key means
                // editing this case.
                case TagID_Certain.eID_Certain_sRunTimer:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainsStepTimerComment); 
                    break;
                case TagID_Certain.eID_Certain_sFlowTimer:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainsFlowTimerComment); 
                    break;
                case TagID_Certain.eID_Certain_sRtcTimer:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainsRtcTimerComment); 
                    break;
                // Each numbered range member maps to the key with the same digit, so fVoltRange3
                // returns the text for BuildTest_CertainfVoltRange3Comment. Adding a fifth range
                // needs a new enum member, a new key and a new case; without the case, the new
                // member returns "Var_Valid".
                case TagID_Certain.eID_Certain_fVoltRange1:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltRange1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fVoltRange2:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltRange2Comment); 
                    break;
                case TagID_Certain.eID_Certain_fVoltRange3:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltRange3Comment); 
                    break;
                case TagID_Certain.eID_Certain_fVoltRange4:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltRange4Comment); 
                    break;
                // The current-range members repeat the voltage-range layout, digits 1 to 4. Keep
                // the two blocks the same length if a range is added to one of them.
                case TagID_Certain.eID_Certain_fCurrRange1:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCurrRange1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fCurrRange2:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCurrRange2Comment); 
                    break;
                case TagID_Certain.eID_Certain_fCurrRange3:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCurrRange3Comment); 
                    break;
                case TagID_Certain.eID_Certain_fCurrRange4:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCurrRange4Comment); 
                    break;
                // The Cond members map one-to-one onto keys that keep their member spelling. The
                // text is only as specific as what multLangMng stores for each key.
                case TagID_Certain.eID_Certain_fCondCurr:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCondCurrComment); 
                    break;
                case TagID_Certain.eID_Certain_fCondVolt:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCondVoltComment); 
                    break;
                case TagID_Certain.eID_Certain_fCondPower:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCondPowerComment); 
                    break;
                case TagID_Certain.eID_Certain_fCondRes:                    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCondResComment); 
                    break;
                case TagID_Certain.eID_Certain_fCondTemp:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCondTempComment); 
                    break;
                // These members read keys spelled straight from their names. Each returns its own
                // lookup result, and no case falls through to the next one.
                case TagID_Certain.eID_Certain_fCurrent:                    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCurrentComment); 
                    break;
                case TagID_Certain.eID_Certain_fVoltage:                    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltageComment); 
                    break;
                case TagID_Certain.eID_Certain_fPower:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfPowerComment); 
                    break;
                case TagID_Certain.eID_Certain_fDCIR:                       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfDCIRComment); 
                    break;
                case TagID_Certain.eID_Certain_fACIR:                       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfACIRComment); 
                    break;
                case TagID_Certain.eID_Certain_fTemperature:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfTemperatureComment); 
                    break;
                case TagID_Certain.eID_Certain_fVoltTotal:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfVoltTotalComment); 
                    break;
                // The capacity members, including the CC and DC variants, each read one key. The
                // CC and DC cases are separate labels, so adding a variant needs its own case
                // rather than reusing the base one.
                case TagID_Certain.eID_Certain_fCapSpec:                    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapSpecComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapSpecCC:                  
                	// This line is indented with a tab, unlike its neighbours, but it does the
                	// same single lookup as every other case.
                	sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapSpecCCComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapSpecDC:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapSpecDCComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapLastCC:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapLastCCComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapLastDC:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapLastDCComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapacitance:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapacitanceComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapCC:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapCCComment); 
                    break;
                case TagID_Certain.eID_Certain_fCapDC:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCapDCComment); 
                    break;
                // The energy members follow the capacity layout: a base member plus CC and DC
                // variants, each with its own key.
                case TagID_Certain.eID_Certain_fEnergy:                     
                	sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfEnergyComment); 
                    break;
                case TagID_Certain.eID_Certain_fEnergyCC:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfEnergyCCComment);
                    break;
                case TagID_Certain.eID_Certain_fEnergyDC:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfEnergyDCComment); 
                    break;
                // The cycle count and grade members read keys that keep their member spelling.
                case TagID_Certain.eID_Certain_nCycleCnt:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnCycleCntComment); 
                    break;
                case TagID_Certain.eID_Certain_nCycleGrade:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnCycleGradeComment); 
                    break;
                // The first stack member has no digit, but it reads the key ending in
                // Stack1Comment. The keys also use an "as" prefix where the members use "an".
                // Members 2 to 4 keep their digits, so the four cases cover keys 1 to 4 in order.
                case TagID_Certain.eID_Certain_anCycleStack:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasCycleStack1Comment); 
                    break;
                case TagID_Certain.eID_Certain_anCycleStack2:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasCycleStack2Comment);
                    break;
                case TagID_Certain.eID_Certain_anCycleStack3:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasCycleStack3Comment);
                    break;
                case TagID_Certain.eID_Certain_anCycleStack4:                
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasCycleStack4Comment);
                    break;
                // As with the stack block, the undigited asPlatTime reads the key numbered 1, and
                // asPlatTime2 to asPlatTime4 read keys 2 to 4. Renumbering members here would
                // shift which text each one shows.
                case TagID_Certain.eID_Certain_asPlatTime:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasPlatTime1Comment); 
                    break;
                case TagID_Certain.eID_Certain_asPlatTime2:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasPlatTime2Comment); 
                    break;
                case TagID_Certain.eID_Certain_asPlatTime3:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasPlatTime3Comment); 
                    break;
                case TagID_Certain.eID_Certain_asPlatTime4:                 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasPlatTime4Comment); 
                    break;
                // fPlatCapacity reads the key numbered 1, and the numbered members read keys with
                // the matching digit. This mirrors the asPlatTime block just above.
                case TagID_Certain.eID_Certain_fPlatCapacity:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfPlatCapacity1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fPlatCapacity2:              
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfPlatCapacity2Comment); 
                    break;
                case TagID_Certain.eID_Certain_fPlatCapacity3:              
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfPlatCapacity3Comment); 
                    break;
                case TagID_Certain.eID_Certain_fPlatCapacity4:              
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfPlatCapacity4Comment); 
                    break;
                // The four index members read keys named after the members themselves. They are
                // separate from the value members below, which read differently spelled keys.
                case TagID_Certain.eID_Certain_nMaxVoltIndex:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnMaxVoltIndexComment); 
                    break;
                case TagID_Certain.eID_Certain_nMinVoltIndex:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnMinVoltIndexComment); 
                    break;
                case TagID_Certain.eID_Certain_nMaxTempIndex:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnMaxTempIndexComment); 
                    break;
                case TagID_Certain.eID_Certain_nMinTempIndex:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainnMinTempIndexComment); 
                    break;
                // The four extreme-value members read keys spelled with AuxVoltMax, AuxVoltMin,
                // AuxTempMax and AuxTempMin. Their key names cannot be built from the member
                // names, so this block has to be kept in step by hand when either enum changes.
                case TagID_Certain.eID_Certain_fMaxVoltValue:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasAuxVoltMaxComment); 
                    break;
                case TagID_Certain.eID_Certain_fMinVoltValue:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasAuxVoltMinComment); 
                    break;
                case TagID_Certain.eID_Certain_fMaxTempValue:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasAuxTempMaxComment); 
                    break;
                case TagID_Certain.eID_Certain_fMinTempValue:               
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainasAuxTempMinComment); 
                    break;
                // These members each read one key that keeps the member spelling, with no
                // numbering to keep aligned.
                case TagID_Certain.eID_Certain_fASoc:                       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfASocComment); 
                    break;
                case TagID_Certain.eID_Certain_fRSoc:                       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfRSocComment);
                    break;
                case TagID_Certain.eID_Certain_fARate:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfARateComment); 
                    break;
                case TagID_Certain.eID_Certain_fRRate:                      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfRRateComment); 
                    break;
                case TagID_Certain.eID_Certain_fFading:                     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfFadingComment); 
                    break;
                // fRunTimer and fFlowTimer are separate members from the s-prefixed timers above
                // and read their own keys. fFlowTimer's key is spelled fFFlowTime, so it does not
                // match the member text exactly.
                case TagID_Certain.eID_Certain_fRunTimer:                   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfRunTimerComment); 
                    break;
                case TagID_Certain.eID_Certain_fFlowTimer:                  
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfFFlowTimeComment); 
                    break;
                // Every chamber control member, whether its prefix is n or f, reads a key spelled
                // with CertainfCCtrl. The prefix letter in the key therefore does not show which
                // member type it serves.
                case TagID_Certain.eID_Certain_nChamberCtrlParaEn:          
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlParaEnComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl: 
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlTemperatureCtrlComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper:
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlTemperatureUpperComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower:
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlTemperatureLowerComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl:    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlHumidityCtrlComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper:   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlHumidityUpperComment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityLower:   
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlHumidityLowerComment); 
                    break;
                // Unlike its neighbours, this case label has no trailing padding. Spacing has no
                // effect on matching.
                case TagID_Certain.eID_Certain_nChamberCtrlSettingTime:
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSettingTimeComment); 
                    break;
                case TagID_Certain.eID_Certain_nChamberCtrlWaitTimeOut:     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlWaitTimeOutComment); 
                    break;
                // The chamber sample members also read keys spelled with CCtrlSamp rather than a
                // separate sample prefix. So a search for "Samp" keys finds both this block and
                // the reserved ones below.
                case TagID_Certain.eID_Certain_nChamberSampParaEn:          
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampParaEnComment); 
                    break;
                case TagID_Certain.eID_Certain_nChamberSampSettingTime:     
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampSettingTimeComment); 
                    break;
                // The four sample temperature members, numbered 1 to 4, read keys spelled
                // TemptureR1 to TemptureR4. The digit is the only part shared with the member
                // name.
                case TagID_Certain.eID_Certain_fChamberSampTemperature1:    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampTemptureR1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature2:    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampTemptureR2Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature3:    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampTemptureR3Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature4:    
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampTemptureR4Comment); 
                    break;
                // There are only two humidity sample members, against four temperature ones, so a
                // third humidity member would need a new key and case rather than an existing one.
                case TagID_Certain.eID_Certain_fChamberSampHumidity1:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampHumidityR1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampHumidity2:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampHumidityR2Comment); 
                    break;
                // The four f-prefixed reserved members read keys numbered 1 to 4 with the same
                // digit as the member. They still return looked-up text, not a fixed placeholder.
                case TagID_Certain.eID_Certain_fChamberSampReserved1:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampReserved1Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampReserved2:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampReserved2Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampReserved3:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampReserved3Comment); 
                    break;
                case TagID_Certain.eID_Certain_fChamberSampReserved4:       
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainfCCtrlSampReserved4Comment); 
                    break;
                // The un-prefixed reserved members are distinct from the f-prefixed ones above and
                // read keys that start with Certainun. Pairing an un member with an f key would
                // show the other block's text.
                case TagID_Certain.eID_Certain_unChamberSampReserved1:      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainunCCtrlSampReserved1Comment); 
                    break;
                case TagID_Certain.eID_Certain_unChamberSampReserved2:      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainunCCtrlSampReserved2Comment); 
                    break;
                case TagID_Certain.eID_Certain_unChamberSampReserved3:      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainunCCtrlSampReserved3Comment); 
                    break;
                case TagID_Certain.eID_Certain_unChamberSampReserved4:      
                    sStr = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainunCCtrlSampReserved4Comment); 
                    break;
                // Any value without a case, whether an unhandled named member or an out-of-range
                // cast, returns the fixed literal "Var_Valid" without calling multLangMng.
                default:                                                    
                    sStr = "Var_Valid"; 
                    break;
            }
            // The single exit point returns either the lookup result or the default literal, so
            // callers always receive a value set by the switch.
            return sStr;
        }


        /// <summary>
        /// Returns a fixed Chinese-text label for an intermediate variable. Each of the 64 members,
        /// eVarType_Var1 to eVarType_Var64, returns a literal ending in the member's own number, so
        /// eVarType_Var7 returns the label ending in 7. Nothing is looked up in multLangMng. The
        /// English counterpart is EnumInterMediateVarTypeToEStr; when the enum grows, both methods
        /// need the new case, or the new member reaches each method's default.
        /// </summary>
        public static string EnumInterMediateVarTypeToStr(EnumeInterMediateVarType eType)
        {
            // The empty start value is always replaced, because every branch, default included,
            // assigns a literal before the return.
            string sStr = "";
            // The switch matches named members, not numeric positions. The label follows the
            // member name, so eVarType_Var1 gives the label ending in 1 whatever integer underlies
            // it.
            switch (eType)
            {
                // The number in each label is typed into the literal, not computed from the enum
                // value. Changing a member's underlying value leaves its label as it is.
                case EnumeInterMediateVarType.eVarType_Var1:
                    sStr = "中间变量1";
                    break;
                case EnumeInterMediateVarType.eVarType_Var2:
                    sStr = "中间变量2";
                    break;
                case EnumeInterMediateVarType.eVarType_Var3:
                    sStr = "中间变量3";
                    break;
                case EnumeInterMediateVarType.eVarType_Var4:
                    sStr = "中间变量4";
                    break;
                case EnumeInterMediateVarType.eVarType_Var5:
                    sStr = "中间变量5";
                    break;
                case EnumeInterMediateVarType.eVarType_Var6:
                    sStr = "中间变量6";
                    break;
                case EnumeInterMediateVarType.eVarType_Var7:
                    sStr = "中间变量7";
                    break;
                case EnumeInterMediateVarType.eVarType_Var8:
                    sStr = "中间变量8";
                    break;
                case EnumeInterMediateVarType.eVarType_Var9:
                    sStr = "中间变量9";
                    break;
                // From Var10 onward the suffix has two digits. The literals are written out in
                // full, so nothing pads or trims the number.
                case EnumeInterMediateVarType.eVarType_Var10:
                    sStr = "中间变量10";
                    break;
                case EnumeInterMediateVarType.eVarType_Var11:
                    sStr = "中间变量11";
                    break;
                case EnumeInterMediateVarType.eVarType_Var12:
                    sStr = "中间变量12";
                    break;
                case EnumeInterMediateVarType.eVarType_Var13:
                    sStr = "中间变量13";
                    break;
                case EnumeInterMediateVarType.eVarType_Var14:
                    sStr = "中间变量14";
                    break;
                case EnumeInterMediateVarType.eVarType_Var15:
                    sStr = "中间变量15";
                    break;
                case EnumeInterMediateVarType.eVarType_Var16:
                    sStr = "中间变量16";
                    break;
                case EnumeInterMediateVarType.eVarType_Var17:
                    sStr = "中间变量17";
                    break;
                case EnumeInterMediateVarType.eVarType_Var18:
                    sStr = "中间变量18";
                    break;
                case EnumeInterMediateVarType.eVarType_Var19:
                    sStr = "中间变量19";
                    break;
                // The cases run in ascending order of the member number. Order does not affect the
                // result, but keeping it makes a skipped or repeated number easy to spot against
                // the English method.
                case EnumeInterMediateVarType.eVarType_Var20:
                    sStr = "中间变量20";
                    break;
                case EnumeInterMediateVarType.eVarType_Var21:
                    sStr = "中间变量21";
                    break;
                case EnumeInterMediateVarType.eVarType_Var22:
                    sStr = "中间变量22";
                    break;
                case EnumeInterMediateVarType.eVarType_Var23:
                    sStr = "中间变量23";
                    break;
                case EnumeInterMediateVarType.eVarType_Var24:
                    sStr = "中间变量24";
                    break;
                case EnumeInterMediateVarType.eVarType_Var25:
                    sStr = "中间变量25";
                    break;
                case EnumeInterMediateVarType.eVarType_Var26:
                    sStr = "中间变量26";
                    break;
                case EnumeInterMediateVarType.eVarType_Var27:
                    sStr = "中间变量27";
                    break;
                case EnumeInterMediateVarType.eVarType_Var28:
                    sStr = "中间变量28";
                    break;
                case EnumeInterMediateVarType.eVarType_Var29:
                    sStr = "中间变量29";
                    break;
                case EnumeInterMediateVarType.eVarType_Var30:
                    sStr = "中间变量30";
                    break;
                case EnumeInterMediateVarType.eVarType_Var31:
                    sStr = "中间变量31";
                    break;
                case EnumeInterMediateVarType.eVarType_Var32:
                    sStr = "中间变量32";
                    break;
                case EnumeInterMediateVarType.eVarType_Var33:
                    sStr = "中间变量33";
                    break;
                case EnumeInterMediateVarType.eVarType_Var34:
                    sStr = "中间变量34";
                    break;
                case EnumeInterMediateVarType.eVarType_Var35:
                    sStr = "中间变量35";
                    break;
                case EnumeInterMediateVarType.eVarType_Var36:
                    sStr = "中间变量36";
                    break;
                case EnumeInterMediateVarType.eVarType_Var37:
                    sStr = "中间变量37";
                    break;
                case EnumeInterMediateVarType.eVarType_Var38:
                    sStr = "中间变量38";
                    break;
                case EnumeInterMediateVarType.eVarType_Var39:
                    sStr = "中间变量39";
                    break;
                case EnumeInterMediateVarType.eVarType_Var40:
                    sStr = "中间变量40";
                    break;
                case EnumeInterMediateVarType.eVarType_Var41:
                    sStr = "中间变量41";
                    break;
                case EnumeInterMediateVarType.eVarType_Var42:
                    sStr = "中间变量42";
                    break;
                case EnumeInterMediateVarType.eVarType_Var43:
                    sStr = "中间变量43";
                    break;
                // Each case still pairs member N with the literal ending in N. For example,
                // eVarType_Var44 returns the label ending in 44.
                case EnumeInterMediateVarType.eVarType_Var44:
                    sStr = "中间变量44";
                    break;
                case EnumeInterMediateVarType.eVarType_Var45:
                    sStr = "中间变量45";
                    break;
                case EnumeInterMediateVarType.eVarType_Var46:
                    sStr = "中间变量46";
                    break;
                case EnumeInterMediateVarType.eVarType_Var47:
                    sStr = "中间变量47";
                    break;
                case EnumeInterMediateVarType.eVarType_Var48:
                    sStr = "中间变量48";
                    break;
                case EnumeInterMediateVarType.eVarType_Var49:
                    sStr = "中间变量49";
                    break;
                case EnumeInterMediateVarType.eVarType_Var50:
                    sStr = "中间变量50";
                    break;
                case EnumeInterMediateVarType.eVarType_Var51:
                    sStr = "中间变量51";
                    break;
                case EnumeInterMediateVarType.eVarType_Var52:
                    sStr = "中间变量52";
                    break;
                case EnumeInterMediateVarType.eVarType_Var53:
                    sStr = "中间变量53";
                    break;
                case EnumeInterMediateVarType.eVarType_Var54:
                    sStr = "中间变量54";
                    break;
                case EnumeInterMediateVarType.eVarType_Var55:
                    sStr = "中间变量55";
                    break;
                case EnumeInterMediateVarType.eVarType_Var56:
                    sStr = "中间变量56";
                    break;
                case EnumeInterMediateVarType.eVarType_Var57:
                    sStr = "中间变量57";
                    break;
                case EnumeInterMediateVarType.eVarType_Var58:
                    sStr = "中间变量58";
                    break;
                case EnumeInterMediateVarType.eVarType_Var59:
                    sStr = "中间变量59";
                    break;
                case EnumeInterMediateVarType.eVarType_Var60:
                    sStr = "中间变量60";
                    break;
                case EnumeInterMediateVarType.eVarType_Var61:
                    sStr = "中间变量61";
                    break;
                case EnumeInterMediateVarType.eVarType_Var62:
                    sStr = "中间变量62";
                    break;
                case EnumeInterMediateVarType.eVarType_Var63:
                    sStr = "中间变量63";
                    break;
                // eVarType_Var64 is the highest member handled. A member past 64 would reach the
                // default.
                case EnumeInterMediateVarType.eVarType_Var64:
                    sStr = "中间变量64";
                    break;
                // The default covers any value not listed, including integers cast to the enum,
                // and returns a fixed Chinese-text literal instead of a numbered label.
                default:
                    sStr = "无效值";
                    break;
            }
            // The one return point hands back either a numbered label or the default literal.
            // Callers get a non-empty string for any input.
            return sStr;
        }


        /// <summary>
        /// English counterpart of EnumInterMediateVarTypeToStr. Each of the same 64 members returns
        /// "MidVar" followed by its number, so eVarType_Var12 returns "MidVar12". The strings are
        /// literals and do not go through multLangMng. Any value without a case returns "Undefine".
        /// Adding a member without updating both methods makes the two disagree.
        /// </summary>
        public static string EnumInterMediateVarTypeToEStr(EnumeInterMediateVarType eType)
        {
            // Never returned as is: the default branch below makes sure the switch assigns a value
            // on every path.
            string sStr = "";
            // Matches the same member set as the Chinese method. A value numbered N here yields
            // "MidVar" plus N.
            switch (eType)
            {
                // The number after "MidVar" is part of the literal, not derived from the enum's
                // integer value.
                case EnumeInterMediateVarType.eVarType_Var1:
                    sStr = "MidVar1";
                    break;
                case EnumeInterMediateVarType.eVarType_Var2:
                    sStr = "MidVar2";
                    break;
                case EnumeInterMediateVarType.eVarType_Var3:
                    sStr = "MidVar3";
                    break;
                case EnumeInterMediateVarType.eVarType_Var4:
                    sStr = "MidVar4";
                    break;
                case EnumeInterMediateVarType.eVarType_Var5:
                    sStr = "MidVar5";
                    break;
                case EnumeInterMediateVarType.eVarType_Var6:
                    sStr = "MidVar6";
                    break;
                case EnumeInterMediateVarType.eVarType_Var7:
                    sStr = "MidVar7";
                    break;
                case EnumeInterMediateVarType.eVarType_Var8:
                    sStr = "MidVar8";
                    break;
                case EnumeInterMediateVarType.eVarType_Var9:
                    sStr = "MidVar9";
                    break;
                // From "MidVar10" on, the suffix has two digits, written out directly with no
                // padding.
                case EnumeInterMediateVarType.eVarType_Var10:
                    sStr = "MidVar10";
                    break;
                case EnumeInterMediateVarType.eVarType_Var11:
                    sStr = "MidVar11";
                    break;
                case EnumeInterMediateVarType.eVarType_Var12:
                    sStr = "MidVar12";
                    break;
                case EnumeInterMediateVarType.eVarType_Var13:
                    sStr = "MidVar13";
                    break;
                case EnumeInterMediateVarType.eVarType_Var14:
                    sStr = "MidVar14";
                    break;
                case EnumeInterMediateVarType.eVarType_Var15:
                    sStr = "MidVar15";
                    break;
                case EnumeInterMediateVarType.eVarType_Var16:
                    sStr = "MidVar16";
                    break;
                case EnumeInterMediateVarType.eVarType_Var17:
                    sStr = "MidVar17";
                    break;
                case EnumeInterMediateVarType.eVarType_Var18:
                    sStr = "MidVar18";
                    break;
                case EnumeInterMediateVarType.eVarType_Var19:
                    sStr = "MidVar19";
                    break;
                case EnumeInterMediateVarType.eVarType_Var20:
                    sStr = "MidVar20";
                    break;
                case EnumeInterMediateVarType.eVarType_Var21:
                    sStr = "MidVar21";
                    break;
                case EnumeInterMediateVarType.eVarType_Var22:
                    sStr = "MidVar22";
                    break;
                case EnumeInterMediateVarType.eVarType_Var23:
                    sStr = "MidVar23";
                    break;
                case EnumeInterMediateVarType.eVarType_Var24:
                    sStr = "MidVar24";
                    break;
                case EnumeInterMediateVarType.eVarType_Var25:
                    sStr = "MidVar25";
                    break;
                case EnumeInterMediateVarType.eVarType_Var26:
                    sStr = "MidVar26";
                    break;
                case EnumeInterMediateVarType.eVarType_Var27:
                    sStr = "MidVar27";
                    break;
                case EnumeInterMediateVarType.eVarType_Var28:
                    sStr = "MidVar28";
                    break;
                case EnumeInterMediateVarType.eVarType_Var29:
                    sStr = "MidVar29";
                    break;
                case EnumeInterMediateVarType.eVarType_Var30:
                    // Member 30 returns "MidVar30"; each case keeps its member number in step with
                    // its literal.
                    sStr = "MidVar30";
                    break;
                case EnumeInterMediateVarType.eVarType_Var31:
                    sStr = "MidVar31";
                    break;
                case EnumeInterMediateVarType.eVarType_Var32:
                    sStr = "MidVar32";
                    break;
                case EnumeInterMediateVarType.eVarType_Var33:
                    sStr = "MidVar33";
                    break;
                case EnumeInterMediateVarType.eVarType_Var34:
                    sStr = "MidVar34";
                    break;
                case EnumeInterMediateVarType.eVarType_Var35:
                    sStr = "MidVar35";
                    break;
                case EnumeInterMediateVarType.eVarType_Var36:
                    sStr = "MidVar36";
                    break;
                case EnumeInterMediateVarType.eVarType_Var37:
                    sStr = "MidVar37";
                    break;
                case EnumeInterMediateVarType.eVarType_Var38:
                    sStr = "MidVar38";
                    break;
                case EnumeInterMediateVarType.eVarType_Var39:
                    sStr = "MidVar39";
                    break;
                case EnumeInterMediateVarType.eVarType_Var40:
                    sStr = "MidVar40";
                    break;
                case EnumeInterMediateVarType.eVarType_Var41:
                    sStr = "MidVar41";
                    break;
                case EnumeInterMediateVarType.eVarType_Var42:
                    sStr = "MidVar42";
                    break;
                case EnumeInterMediateVarType.eVarType_Var43:
                    sStr = "MidVar43";
                    break;
                case EnumeInterMediateVarType.eVarType_Var44:
                    sStr = "MidVar44";
                    break;
                case EnumeInterMediateVarType.eVarType_Var45:
                    sStr = "MidVar45";
                    break;
                case EnumeInterMediateVarType.eVarType_Var46:
                    sStr = "MidVar46";
                    break;
                case EnumeInterMediateVarType.eVarType_Var47:
                    sStr = "MidVar47";
                    break;
                case EnumeInterMediateVarType.eVarType_Var48:
                    sStr = "MidVar48";
                    break;
                case EnumeInterMediateVarType.eVarType_Var49:
                    sStr = "MidVar49";
                    break;
                case EnumeInterMediateVarType.eVarType_Var50:
                    sStr = "MidVar50";
                    break;
                case EnumeInterMediateVarType.eVarType_Var51:
                    sStr = "MidVar51";
                    break;
                case EnumeInterMediateVarType.eVarType_Var52:
                    sStr = "MidVar52";
                    break;
                case EnumeInterMediateVarType.eVarType_Var53:
                    sStr = "MidVar53";
                    break;
                case EnumeInterMediateVarType.eVarType_Var54:
                    sStr = "MidVar54";
                    break;
                case EnumeInterMediateVarType.eVarType_Var55:
                    sStr = "MidVar55";
                    break;
                case EnumeInterMediateVarType.eVarType_Var56:
                    sStr = "MidVar56";
                    break;
                case EnumeInterMediateVarType.eVarType_Var57:
                    sStr = "MidVar57";
                    break;
                case EnumeInterMediateVarType.eVarType_Var58:
                    sStr = "MidVar58";
                    break;
                case EnumeInterMediateVarType.eVarType_Var59:
                    sStr = "MidVar59";
                    break;
                case EnumeInterMediateVarType.eVarType_Var60:
                    sStr = "MidVar60";
                    break;
                case EnumeInterMediateVarType.eVarType_Var61:
                    sStr = "MidVar61";
                    break;
                case EnumeInterMediateVarType.eVarType_Var62:
                    sStr = "MidVar62";
                    break;
                case EnumeInterMediateVarType.eVarType_Var63:
                    sStr = "MidVar63";
                    break;
                // eVarType_Var64, returning "MidVar64", is the last member with a case. Anything
                // beyond it reaches the default.
                case EnumeInterMediateVarType.eVarType_Var64:
                    sStr = "MidVar64";
                    break;
                // The fallback "Undefine" is returned for unmatched values. It has no number, so
                // it can be told apart from any real label.
                default:
                    sStr = "Undefine";
                    break;
            }
            // Returns the chosen English label, or "Undefine" when no case matched.
            return sStr;
        }
    }
}
