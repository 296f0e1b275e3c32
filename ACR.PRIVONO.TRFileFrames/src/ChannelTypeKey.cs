/*
 * Lists channel types by integer code in three ranges: external types from 1, internal types from
 * 256, and configurable types from 1000. Several names are aliases that share a value with an
 * earlier member, so different names can compare equal.
 */
namespace ACR.PRIVONO.TRFileFrames
{
	#region ChannelTypeKey
	/// <summary>
	/// enum that corresponds to each possible channel type key.
	/// </summary>
	public enum ChannelTypeKey
	{
		NotExist = 0,

		//External
		Temperature_10K = 1,
		Relative_Humidity  = 2,
		AC_Current  = 3,
		Pressure_5PSI = 4,
		Pressure_30PSI = 5,
		Pressure_100PSI = 6,
		Pressure_10_WC = 7,
		Pressure = 8,
		Thermocouple = 9,
		Voltage_10VDC = 10,
		Voltage_5VDC = 11,
		Voltage_2P5VDC = 12,
		Voltage_200mVDC = 13,
		DC_Current = 14,
		Pulse = 15,
		Voltage_40mVDC = 16,
		/// <summary>
		/// The value jumps from 16 to 18; no member has 17, and no member has 21 or 29 either.
		/// </summary>
		Result_Code = 18,
		RTD_Temperature = 19,
		Temperature10K_1_Channel_ADC = 20,
		Voltage_500mVDC = 22,
		Pressure_150PSI = 23,
		Voltage_300mVDC = 24,
		Pressure_Custom = 25,
		AC_Current_AEMC = 26,
		Voltage_100mVDC = 27,
		Voltage_0_10mVDC = 28,
		TRH_Temperature = 30,
		TRH_RH = 31,
		OWL_DC_Voltage = 32,
		Pressure_300PSI = 33,
		Carbon_Dioxide = 34,
		Carbon_Monoxide = 35,
		Nitrogen_Dioxide = 36,
		Current_0_20mADC = 37,
		Voltage_1VDC = 38,
		OWL_Ext_Temperature = 39,
		OWL_Int_Temperature = 40,
		OWL_AC_Current = 41,
		OWL_DC_Current = 42,
		Voltage_50VDC = 43,
		Voltage_5mVDC = 44,
		Temp = 45,
		O2 = 46,
		LightLux = 47,
		CarbonDioxideDensity = 48,
		SoilMoisture = 49,
		LightPAR = 50,
		srpFlash = 51,
		srpVoltage = 52,
		srpDifferential = 53,
		srpDutyCycle = 54,
		Battery = 55,
		/// <summary>
		/// These aliases reuse existing values. For example, Temperature, Thermistor10K and
		/// THERM_LAB_UNIT all equal 1, so ToString may return any name that shares the value.
		/// </summary>
		Temperature = Temperature_10K,
		Thermistor10K = Temperature_10K,
		THERM_LAB_UNIT = Temperature_10K,
		Humidity = Relative_Humidity,
		CO2 = Carbon_Dioxide,
		RTDTemperature = RTD_Temperature,

		//Internal
		Relative_Humidity_Internal = 256,
		Thermistor_Internal = 257,
		Pressure_150PSI_Internal = 258,
		Conductance_Uncorrected = 259,
		Susceptance_Uncorrected = 260,
		Conductivity_Solution = 261,
		SB_Temperature = 330,
		SB_RH = 331,
		BoardTemperature = Thermistor_Internal,

		//Configurable
		Configurable_0_10_Vdc = 1000,
		/// <summary>
		/// A member with no explicit value takes the previous value plus one, so this member is
		/// 1001 and the next is 1002.
		/// </summary>
		Configurable_Thermistor_External,
		Configurable_Current_0_25_mAdc,//1002

		//Configurable - IR
		Configurable_IR_Valve_Position_0_5_Vdc = 1003,
		/// <summary>
		/// Implicit numbering continues from 1003, so these members run from 1004 to 1009.
		/// ChannelConfigurableTypeKey.Configurable_IR_AC reuses 1006.
		/// </summary>
		Configurable_IR_Valve_Position_0_250_mVdc,
		Configurable_IR_Valve_Position_0_25_mAdc,
		Configurable_IR_AC_Current_KW_0_5_Vdc,
		Configurable_IR_AC_Current_AEMC_0_500_A,
		Configurable_IR_AC_Current_KW_A70FL,
		Configurable_0_75_mVdc
	}
	#endregion
}
