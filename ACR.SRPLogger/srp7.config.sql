-- srp7.config, the SRP driver's own database (009 SRPLogger.ParseLoggerType): an SRP logger whose
-- channels 1-7 all report voltage is looked up here by serial number (SN); Type is the channel type
-- (ChannelTypeKey number) that its channels 1-7 really have. Shipped with no serial numbers.
CREATE TABLE SRP7 (SN Long NOT NULL, Type Long NOT NULL, PRIMARY KEY(SN));
