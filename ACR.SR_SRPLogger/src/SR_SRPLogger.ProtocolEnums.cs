/*
 * Gives the byte offsets of fields in command frames sent to the logger and in the replies read
 * back, along with state enums and bit-flag sets. Command layouts begin with the same header:
 * AutoBaudChar 0, CmdChar 1, NotCmdChar 2, CmdLength 3 and a 3-byte SerialNumber at 4. Reply
 * layouts begin with that 3-byte serial number at 0. Many members are chained with sizeof, so each
 * starts where the field before it ends, and changing one shifts every chained member after it.
 * Members with literal values mark fixed positions that skip over gaps.
 */
using System.Runtime.CompilerServices;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace ACR.SR_SRPLogger
{
	internal enum StatusCmdOffset
	{
		SerialNumber,
		/// <summary>
		/// The serial number fills bytes 0 to 2, so the logger state starts at 3.
		/// </summary>
		LoggerState = 3,
		TimeState = 4,
		TimeToNextRead = 5,
		Timer1Preload = 9,
		IntsPerRead = 11,
		IntsPerReadLeft = 13,
		LeftoverTimeCount = 15,
		ReadsB4Save = 17,
		ReadsB4SaveCnt = 18,
		LoggerFlags = 19,
		StartDelay = 21,
		StartDelayFraction = 23,
		RxIdleLineTimeout = 25,
		InstalledChannels = 26,
		ActiveChannels = 28,
		AlarmingChannels = 30,
		DormantTimer1Counter = 32,
		DormantCounter = 34,
		StartDataPointer = 38,
		EndDataPointer = 42,
		BatteryVoltage = 46,
		FlashWritesCounter = 48,
		FastSampleNotPoweredCounter = 52,
		WrappedCounter = 56,
		TotalWraps = 60,
		StartMarker = 62,
		BatterySwitchCount = 66,
		StartIntervalCount = 68,
		Timer1Counter = 72,
		MaxProductMemBlocks = 74,
		UserMemBlocks = 76,
		MaxPhysicalMemBlocks = 78,
		FirmwareVersion = 80,
		MfgDate = 86,
		CalDate = 88,
		LastSetupDateTime = 91,
		FunctionFlags = 99,
		/// <summary>
		/// This evaluates to 100, one byte after FunctionFlags, leaving bytes 101 and 102 before
		/// ReturnLength 103.
		/// </summary>
		HardwareAvailableFlags = FunctionFlags + sizeof(byte),
		ReturnLength = 103
	}

	internal enum ConfigDigitalCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		TimeToNextRead = 7,
		/// <summary>
		/// Chaining from 7 gives ReadsB4Save 11, LoggerFlags 12, StartDelay 14, StartDelayFraction
		/// 16, BatterySwitchCounter 18, RxIdleLineTimeout 20 and LastSetupDateTime 21.
		/// LastSetupDateTime therefore spans 8 bytes before UserMemBlocks at 29.
		/// </summary>
		ReadsB4Save = TimeToNextRead + sizeof(int),
		LoggerFlags = ReadsB4Save + sizeof(byte),
		StartDelay = LoggerFlags + sizeof(short),
		StartDelayFraction = StartDelay + sizeof(short),
		BatterySwitchCounter = StartDelayFraction + sizeof(short),
		RxIdleLineTimeout = BatterySwitchCounter + sizeof(short),
		LastSetupDateTime = RxIdleLineTimeout + sizeof(byte),
		UserMemBlocks = 29,
		Password = UserMemBlocks + sizeof(short),
		/// <summary>
		/// Password runs from 31 to 39, and the checksum fills the last two bytes before the
		/// 42-byte total.
		/// </summary>
		Checksum = 40,
		CurCmdLength = 42
	}

	internal enum ConfigChanCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		ChannelNumber = 7,
		ChannelFlags = ChannelNumber + sizeof(byte),
		HighAlarm = ChannelFlags + sizeof(short),
		LowAlarm = 12,
		EquationNumber = 14,
		LowCal = EquationNumber + sizeof(byte),
		MidCal = LowCal + sizeof(int),
		HighCal = MidCal + sizeof(int),
		ExtCal = HighCal + sizeof(int),
		/// <summary>
		/// Description resolves to 31, giving it 62 bytes up to Password at 93, the same width as
		/// in ChanStatusCmdOffset.
		/// </summary>
		Description = ExtCal + sizeof(int),
		Password = 93,
		Checksum = 102,
		CurCmdLength = 104
	}

	internal enum SendRealtimeCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		Checksum = 7,
		CurCmdLength = 9,
		LoggerReturn = 21
	}

	internal enum ChanStatusCmdOffset
	{
		SerialNumber,
		ChannelNumber = 3,
		ChannelFlags = ChannelNumber + sizeof(byte),
		HighAlarm = ChannelFlags + sizeof(short),
		LowAlarm = 8,
		ChannelConfigType = 10,
		SettleTime = 12,
		LowAlarmCounter = SettleTime + sizeof(byte),
		HighAlarmCounter = LowAlarmCounter + sizeof(int),
		EquationNumber = HighAlarmCounter + sizeof(int),
		LowCal = EquationNumber + sizeof(byte),
		MidCal = LowCal + sizeof(int),
		HighCal = MidCal + sizeof(int),
		ExtCal = HighCal + sizeof(int),
		/// <summary>
		/// Chaining places Description at 38, and Priority at 100 leaves it 62 bytes. The factory
		/// block then runs to CustomEquationLength at 130, which has 4 bytes before ReturnLength
		/// 134.
		/// </summary>
		Description = ExtCal + sizeof(int),
		Priority = 100,
		FactoryZero = Priority + sizeof(byte),
		FactorySpan = FactoryZero + sizeof(int),
		ResolutionMask = FactorySpan + sizeof(int),
		DigiPot = ResolutionMask + sizeof(short),
		FactoryEquation = DigiPot + sizeof(short),
		FactoryLowCal = FactoryEquation + sizeof(byte),
		FactoryMidCal = FactoryLowCal + sizeof(int),
		FactoryHighCal = FactoryMidCal + sizeof(int),
		FactoryExtCal = FactoryHighCal + sizeof(int),
		CustomEquationLength = FactoryExtCal + sizeof(int),
		ReturnLength = 134
	}

	internal enum ConfigChanCusEquCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		ChannelNumber = 7,
		BlockNumber = ChannelNumber + sizeof(byte),
		DataLength = BlockNumber + sizeof(byte),
		/// <summary>
		/// Resolves to ChannelNumber 7, BlockNumber 8, DataLength 9 and block data starting at 10.
		/// </summary>
		BlockData = DataLength + sizeof(byte)
	}

	internal enum GetChanCusEquCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		ChannelNumber = 7,
		BlockNumber = ChannelNumber + sizeof(byte),
		/// <summary>
		/// This comes to 9, two bytes before CurCmdLength 11.
		/// </summary>
		Checksum = BlockNumber + sizeof(byte),
		CurCmdLength = 11,
		LoggerReturn = 103
	}

	internal enum SendLoggerDescCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		Checksum = 7,
		CurCmdLength = 9,
		LoggerReturn = 107
	}

	internal enum ConfigLoggerDescCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		LoggerDesc = 7,
		/// <summary>
		/// The description spans bytes 7 to 108, and the password spans 109 to 117.
		/// </summary>
		Password = 109,
		Checksum = 118,
		CurCmdLength = 120,
		LoggerReturn = 5
	}

	internal enum SendChannelSetupCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		ChannelNumber = 7,
		/// <summary>
		/// Bits 0x0100 to 0x8000 of the 16-bit channel flag word (InputShunt to HighRange) fall in
		/// its high byte.
		/// </summary>
		ChannelFlagsHiByte = ChannelNumber + sizeof(byte),
		Checksum = ChannelFlagsHiByte + sizeof(byte),
		CurCmdLength = 11
	}

	internal enum SendIDCmdOffset
	{
		SerialNumber,
		ProductNumber = 3,
		/// <summary>
		/// The product number spans bytes 3 to 7.
		/// </summary>
		ReturnLength = 8
	}

	internal enum SendDigitStatusCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		Checksum = 7,
		CurCmdLength = 9
	}

	internal enum NetworkWaitCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		Checksum = 7,
		CurCmdLength = 9
	}

	internal enum NetworkWakupAllCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		/// <summary>
		/// With no serial number in this frame, the checksum follows the header directly at 4.
		/// </summary>
		Checksum = 4,
		CurCmdLength = 6
	}

	internal enum SendAlarmStatusCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		Checksum = 7,
		CurCmdLength = 9
	}

	internal enum TimeStates
	{
		TimeStateIdle,
		LeftoverTimeState,
		IntsPerReadState,
		BatterySwitchState
	}

	internal enum LoggerStates
	{
		Stopped,
		Delayed,
		Start,
		Logging,
		Dormant,
		Hibernate
	}

	internal enum SampleMethod
	{
		Average,
		Spot
	}

	internal enum SampleMode
	{
		Normal,
		Fast,
		/// <summary>
		/// This shares value 0 with Normal, so Enum.ToString on 0 may return either name.
		/// </summary>
		BATTERY_ONLY = Normal
	}

	public enum SRXFlagBits
	{
		/// <summary>
		/// Each member is a single bit, so flags combine with bitwise OR and are tested with AND.
		/// No member is defined for 32, 64 or 256.
		/// </summary>
		StopWhenFull = 1,
		FastSample = 2,
		AlarmEnabled = 4,
		MemWrapped = 8,
		BatterySwitch = 16,
		PasswordEnabeled = 128,
		UnkownReset = 512,
		StackUnderflowReset = 1024,
		StackOverflowReset = 2048,
		BrownOutRestart = 4096,
		NormalPowerUp = 8192,
		MCLRFromSleep = 16384,
		WDTimeOut = 32768
	}

	internal enum MemoryUsage
	{
		SWF,
		FIFO,
		/// <summary>
		/// StopWhenFull and SWF both equal 0.
		/// </summary>
		StopWhenFull = SWF
	}

	/// <summary>
	/// Bits of the two-byte channel flag word, as the channel info reply is read back.
	/// </summary>
	internal enum ChannelFlag1
	{
		IsActive = 0x0001,
		ReadMaxMin = 0x0002,
		EnableLowAlarm = 0x0004,
		EnableHighAlarm = 0x0008,
		IsCustomEquation = 0x0010,
		Shunt = 0x0100,
		PullUp = 0x0200,
		/// <summary>
		/// This mask equals GainBit0|GainBit1|GainBit2 in ChanFlagBits. For flags 0x3001, (flags
		/// &amp; 0x7000) &gt;&gt; 12 gives gain 3 with IsActive set. ReadMaxMin uses bit 2, the
		/// same bit that ChanFlagBits names SpotReading.
		/// </summary>
		GainMask = 0x7000,
		RangeMask = 0x8000
	}

	internal enum FunctionFlagBits
	{
		AlarmDialoutAllowed = 1,
		FastSampleAllowed = 2
	}

	internal enum HardwareAvailableOffset
	{
		RS232Installed = 1,
		USBInstalled = 2,
		BatterySwitchInstall = 4,
		LEDInstalled = 8
	}

	internal enum ChanFlagBits
	{
		Active = 1,
		SpotReading = 2,
		LowAlarmEnable = 4,
		HighAlarmEnable = 8,
		CustomEqn = 16,
		AlarmingLow = 32,
		AlarmingHigh = 64,
		Reserved0d00128 = 128,
		InputShunt = 256,
		InputPullup = 512,
		Reserved0d01024d = 1024,
		Reserved0d02048d = 2048,
		GainBit0 = 4096,
		GainBit1 = 8192,
		GainBit2 = 16384,
		HighRange = 32768
	}

	internal enum PhoneConfigCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		BaudRate = 7,
		DelayAfterBackup = BaudRate + sizeof(byte),
		CallDelay = DelayAfterBackup + sizeof(short),
		NextCallDelay = CallDelay + sizeof(short),
		MaxCall = NextCallDelay + sizeof(short),
		/// <summary>
		/// Chaining gives DelayAfterBackup 8, CallDelay 10, NextCallDelay 12 and MaxCall 14, so
		/// DialString at 16 has 80 bytes before Password 96.
		/// </summary>
		DialString = MaxCall + sizeof(short),
		Password = 96,
		Checksum = 105,
		CurCmdLength = 107
	}

	internal enum PhoneStatusCmdOffset
	{
		SerialNumber,
		BaudRate = 3,
		DelayAfterBackup = BaudRate + sizeof(byte),
		CallDelay = DelayAfterBackup + sizeof(short),
		NextCallDelay = CallDelay + sizeof(short),
		MaxCall = NextCallDelay + sizeof(short),
		DelayAfterBackupCounter = MaxCall + sizeof(short),
		/// <summary>
		/// DialString runs 80 bytes to Checksum 94, the same width as in PhoneConfigCmdOffset.
		/// </summary>
		DialString = 14,
		Checksum = 94,
		ReturnLength = 96
	}

	public enum SRXInterfaceType
	{
		Interface_IC101,
		Interface_RFA,
		Interface_CR100
	}

	/// <summary>
	/// Member values are positions, not rates: Baud9600 is 2 and Baud115200 is 8.
	/// </summary>
	public enum SRXBaudRate
	{
		Baud2400,
		Baud4800,
		Baud9600,
		Baud14400,
		Baud19200,
		Baud28800,
		Baud38400,
		Baud57600,
		Baud115200
	}

	internal enum SRXEventID
	{
		ChannelEngAlarmLow,
		ChannelEngAlarmHigh,
		ChannelRawAlarmLow,
		ChannelRawAlarmHigh,
		ChannelRawRealtime,
		ChannelEngRealtime,
		ChannelEngMin,
		ChannelEngMax
	}

	public enum SRXBackupCmdOffset
	{
		AutoBaudChar,
		CmdChar,
		NotCmdChar,
		CmdLength,
		SerialNumber,
		StartAddress = 7,
		/// <summary>
		/// Start and end addresses are 3 bytes each, and the password spans bytes 13 to 21.
		/// </summary>
		EndAddress = 10,
		Password = 13,
		Checksum = 22,
		CurCmdLength = 24
	}
}
