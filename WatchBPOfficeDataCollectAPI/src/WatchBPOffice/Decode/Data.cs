namespace WatchBPOffice.Decode
{
    /// <summary>
    /// BP measurement decoded by DataParser.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Recommended arm of the measurement.
        /// </summary>
        public enum RecomArmEnum
        {
            /// <summary>
            /// This is the default value, so a new Data reports none until a frame sets it. Arm
            /// text that is not recognised also maps here.
            /// </summary>
            none,
            /// <summary>
            /// Set from the arm text "LEAR".
            /// </summary>
            leftArm,
            /// <summary>
            /// Set from the arm text "RIAR".
            /// </summary>
            rightArm,
            /// <summary>
            /// Set from the arm text "NOAR".
            /// </summary>
            overCriterion
        }

        /// <summary>
        /// Measurement status: Mode, Set_SYM, Afib, PAD and MeasureTimes.
        /// </summary>
        public struct IndexStruct
        {
            /// <summary>
            /// Mode, Set_SYM and MeasureTimes hold a two-bit value 0..3 as decimal text. Afib and
            /// PAD hold a single "0" or "1". All stay null when no frame filled them.
            /// </summary>
            public string Mode;
            public string Set_SYM;
            public string Afib;
            public string PAD;
            public string MeasureTimes;
        }

        /// <summary>
        /// Left arm values, cDia = (3 * MAP - CBP) / 2
        /// </summary>
        public string L_Sys, L_Dia, L_MAP, L_PP, L_CBP, L_CPP, L_cDia;

        /// <summary>
        /// Right arm values, cDia = (3 * MAP - CBP) / 2
        /// </summary>
        public string R_Sys, R_Dia, R_MAP, R_PP, R_CBP, R_CPP, R_cDia;

        /// <summary>
        /// Pulse, ABI and the inter-arm differences of Sys and Dia.
        /// </summary>
        public string Pulse, ABI, sIAD, dIAD;

        /// <summary>
        /// Average of the left arm values.
        /// </summary>
        public string Avg_L_Sys, Avg_L_Dia, Avg_L_MAP, Avg_L_PP, Avg_L_CBP, Avg_L_CPP, Avg_L_cDia;

        /// <summary>
        /// Average of the right arm values.
        /// </summary>
        public string Avg_R_Sys, Avg_R_Dia, Avg_R_MAP, Avg_R_PP, Avg_R_CBP, Avg_R_CPP, Avg_R_cDia;

        /// <summary>
        /// Average of Pulse, ABI and the inter-arm differences.
        /// </summary>
        public string Avg_Pulse, Avg_ABI, Avg_sIAD, Avg_dIAD;

        /// <summary>
        /// Measurement status of the values and of the averages.
        /// </summary>
        public IndexStruct Index, AvgIndex;

        /// <summary>
        /// Recommended arm.
        /// </summary>
        public RecomArmEnum RecommendedArm;
    }
}
