/*
 * Runs the step editor's private plan checks by reflection on hand-built plans. Step makes a bare
 * step, StopOn gives it a time cut-off of 10 in slot 0 with a chosen action, and Check wraps the
 * steps in a plan and calls CheckJumpCycleIsValid on a fresh editor. Each test compares the
 * returned flag with the rows and columns the check appends to the shared error list.
 */
using System.Collections.Generic;
using System.Reflection;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The jump, cut-off and cycle-count rules of the step check (ucDefaultStepStyleWindow.JumpCycleCheck.cs)
    // and its limit checks (ucDefaultStepStyleWindow.PrtValueCheck.cs), on plans as MergeMainAndCndStepTToStep hands them to it.
    public class StepCheckTests
    {
        static StepInfoT Step(int nStepID, EnumStepType eType)
        {
            StepInfoT step = new StepInfoT();
            step.dwStepID = nStepID;
            step.btStepType = eType;
            return step;
        }

        /// <summary>
        /// Uses slot 0 for the condition and its enable bit, so any other slot, as in the warning
        /// test, is filled by hand.
        /// </summary>
        static StepInfoT StopOn(StepInfoT step, TagCondActType eAct, uint dwJumpNo)
        {
            StopCondParam cond = new StopCondParam();
            cond.endCond = (uint)EnumUnitType.eUnit_Time;
            cond.endCondValue = 10;
            cond.dwJumpType = eAct;
            cond.dwJumpNo = dwJumpNo;
            step.m_vcStopParamS.Add(cond, 0);
            step.SetStopCondPrmBit(0, true);
            return step;
        }

        /// <summary>
        /// The check is private, so it is found by name; the caller's list is passed through, so
        /// entries build up across calls unless it is cleared.
        /// </summary>
        static bool Check(List<st_ErrorRcr> errors, params StepInfoT[] steps)
        {
            StepInfoTS plan = new StepInfoTS(0);
            plan.m_vcStep.AddRange(steps);
            ucDefaultStepStyleWindow win = new ucDefaultStepStyleWindow(new mainWindow());
            MethodInfo check = typeof(ucDefaultStepStyleWindow).GetMethod("CheckJumpCycleIsValid", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] args = { plan, errors };
            return (bool)check.Invoke(win, args);
        }

        [Fact]
        public void JumpMustTargetAnotherStepOfThePlan()
        {
            var errors = new List<st_ErrorRcr>();
            // Step 1 goes on to the next step and step 2 jumps back to step 1, an existing other
            // step, so the plan passes with no entry.
            Assert.True(Check(errors,
                StopOn(Step(1, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_NEXT_STEP, 0),
                StopOn(Step(2, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_JUMP, 1)));
            Assert.Empty(errors);

            // Step 1 jumps to itself and step 2 to a step 3 the plan lacks; the list was still
            // empty, so exactly rows 1 and 2 are in it.
            Assert.False(Check(errors,
                StopOn(Step(1, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_JUMP, 1),
                StopOn(Step(2, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_JUMP, 3)));
            Assert.Equal(new byte[] { 1, 2 }, errors.ConvertAll(e => e.strStepRow).ToArray());
        }

        [Fact]
        public void StepWithoutCutOffIsRejectedUnlessItsTypeMayRunWithout()
        {
            var errors = new List<st_ErrorRcr>();
            // The pause step has no cut-off and is not reported; the rest step without one is, as
            // row 3, column 5.
            Assert.False(Check(errors,
                StopOn(Step(1, EnumStepType.stChgCurr), TagCondActType.ENUM_COND_ACT_NEXT_STEP, 0),
                Step(2, EnumStepType.stPause),
                Step(3, EnumStepType.stRest)));
            Assert.Single(errors);
            Assert.Equal(3, errors[0].strStepRow);
            Assert.Equal(5, errors[0].strStepCol);
        }

        [Fact]
        public void AWarningAfterAnErrorLeavesTheCheckFailed()
        {
            // A zero cut-off time is an error; a capacity cut-off compared with "<" only warns.
            StepInfoT rest = StopOn(Step(1, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_NEXT_STEP, 0);
            rest.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0;
            StopCondParam cap = new StopCondParam();
            cap.endCond = (uint)EnumUnitType.eUnit_Cap;
            cap.endCondOp = EnumCndStep_Operator.CMP_LESS;
            cap.endCondValue = 1000;
            rest.m_vcStopParamS.Add(cap, 1);
            rest.SetStopCondPrmBit(1, true);
            StepInfoTS plan = new StepInfoTS(0);
            plan.m_vcStep.Add(rest);
            var errors = new List<st_ErrorRcr>();
            // This limit check also takes a TestInfo, here a default one.
            object[] args = { plan, new TestInfo(), errors };
            MethodInfo check = typeof(ucDefaultStepStyleWindow).GetMethod("CheckStepParamValWithPrtVal", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.False((bool)check.Invoke(new ucDefaultStepStyleWindow(new mainWindow()), args));
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void CycleCountMustBePositive()
        {
            StepInfoT cycle = Step(2, EnumStepType.stCycle);
            cycle.dCtlParamValue = 1;
            // With the volt-limit restore bit set and dCtlVoltValue left at zero, one error is
            // expected; setting it to 3 lets the same plan pass.
            cycle.SetCtrlPrmBit((int)DC.EnumStepCtrlPrmBit.bitStepCtlVoltLmtRestore, true);
            var errors = new List<st_ErrorRcr>();
            Assert.False(Check(errors, StopOn(Step(1, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_NEXT_STEP, 0), cycle));
            Assert.Single(errors);

            cycle.dCtlVoltValue = 3;
            errors.Clear();
            Assert.True(Check(errors, StopOn(Step(1, EnumStepType.stRest), TagCondActType.ENUM_COND_ACT_NEXT_STEP, 0), cycle));
        }
    }
}
