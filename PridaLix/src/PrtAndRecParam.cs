


/*
 * Holds one parameter record: line ID, parameter type, value, default flag and chamber number.
 */
namespace PridaLix
{
    struct PrtAndRecParam
    {
        public	int					    dwLineID;
		public	EnumStepTPrmPos		    dwParamType;
        public  double                  dParamValue;
        public  bool                    bDefaultType;
        public   int                    nChamberParam;
        /// <summary>
        /// Writing new PrtAndRecParam() gets the zero-filled struct default, not this constructor;
        /// pass an argument to get these starting values.
        /// </summary>
        public PrtAndRecParam(int flg = 0)
        {
            dwLineID = 0;
            dwParamType = EnumStepTPrmPos.ePos_CtrParam;
            dParamValue = -99999;
            bDefaultType = false;
            bDefaultType = false;
            nChamberParam = 0;
        }
    };
}
