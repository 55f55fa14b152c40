/*
 * Holds one set of specification limits for a measured value: outer limits USL and LSL, inner
 * limits UCL and LCL, and a target. Check_Spec in ComFunction reads these. A value outside USL/LSL
 * gives "OS", one outside UCL/LCL gives "OC", and anything else gives "IN". The setters accept any
 * numbers and do not enforce LSL ≤ LCL ≤ UCL ≤ USL.
 */
namespace Match
{
    class ComSpec
    {

        #region 规格
        /// <summary>
        /// 上限
        /// </summary>
        private double _USL;
        /// <summary>
        /// 上警
        /// </summary>
        private double _UCL;
        /// <summary>
        /// 目标
        /// </summary>
        private double _TARGET;
        /// <summary>
        /// 下警
        /// </summary>
        private double _LCL;
        /// <summary>
        /// 下限
        /// </summary>
        private double _LSL;
        #endregion

        public double USL
        {
            get { return _USL; }
            set { _USL = value; }
        }

        public double UCL
        {
            get { return _UCL; }
            set { _UCL = value; }
        }

        public double TARGET
        {
            get { return _TARGET; }
            set { _TARGET = value; }
        }

        public double LCL
        {
            get { return _LCL; }
            set { _LCL = value; }
        }

        public double LSL
        {
            get { return _LSL; }
            set { _LSL = value; }

        }
    }
}
