/*
 * Rebuilds logger readings from a compressed backup that arrives in numbered blocks.
 * BackupDecompress checks each block's echoed number. InitializeLoop counts how many readings the
 * block's payload encodes and the completion percentage, and ConcatenateBackupData appends that
 * payload to a shared compressed string. Once the count reaches owlReadings, DecompressData
 * decodes the string from its end backwards, using ResetDataIndex and ResetModeIndex to find data
 * and mode bytes, and fills the sample buffer from its top down. All decoding state lives in
 * instance fields, so blocks must be fed in order to one instance.
 */
namespace ACR.OwlLogger
{
	
	using System;
	
	public class clsBackup
	{
		
		private OwlLogger mobjOWLLogger;
		/// <summary>
		/// Decoded readings, written from index 59999 downward as row counts down; writes are
		/// skipped once row leaves 1..60000, so samples past 60000 are dropped.
		/// </summary>
		private int[] buffer = new int[60000];
		//scan code buffer
		private char[] retbuffer;
		private int fail;
		private int mode;
		private int i_DataIndexVB;
		private int j_ModeIndexVB;
		private int count;
		/// <summary>
		/// Holds the powers of two 1..32768 at indexes 0..15, filled in BackupDecompress, and is
		/// used as bit masks; index 16 stays 0.
		/// </summary>
		private long[] NumBits = new long[17];
		private int retlen;
		/// <summary>
		/// Set when the last step rose by exactly one; the next mode 253 byte then lowers baseByte
		/// by one before decoding.
		/// </summary>
		private int Flip;
		//flip on this loop
		private int baseByte;
		/// <summary>
		/// Next buffer slot, one-based; counts down from 60000 while decoding.
		/// </summary>
		private int row;
		private int dataByte;
		private int lastByte;
		private int percent;
		private char[] backbuffer;
		private int cc;
		private int Shift;
		
		public clsBackup() : base()
		{
		}
		
		public clsBackup(OwlLogger robjOWLLogger) : base()
		{
			mobjOWLLogger = robjOWLLogger;
		}
		
		/// <summary>
		/// Takes one received block of returnlen characters and the readings counted so far in
		/// backedup, and returns the updated count, or m_BackupReadings once decoding is done. On a
		/// block-number mismatch it returns backedup unchanged, and after block 1 it also steps
		/// block back by one.
		/// </summary>
		public long BackupDecompress(char[] retbuf, int returnlen, ref int block, ref ushort[] retdata, long backedup, ref string data_str_CompressedData)
		{
			int a;
			
			retlen = returnlen;
			
			retbuffer = new char[returnlen];
			
			Array.Copy(retbuf, 0, retbuffer, 0, returnlen);
			
			long b = 1;
			
			// NumBits[a] = 2^a, e.g. NumBits[6] = 64.
			for (a = 0; a <= 15; a++)
			{
				NumBits[a] = b;
				b *= 2;
			}
			
			// Block 1 starts the compressed string from owlFIFOBuffer and the mode from owlMode;
			// later blocks resume counting from backedup.
			if (block == 1)
			{
				data_str_CompressedData = mobjOWLLogger.owlFIFOBuffer;
				mode = mobjOWLLogger.owlMode;
				count = data_str_CompressedData.Length;
				i_DataIndexVB = 0;
				j_ModeIndexVB = 0;
				fail = 0;
				// Byte 3 must echo block - 1. Scanning then starts at one-based position 5, i.e.
				// retbuffer[4], and the reading count starts from count.
				if (retbuffer[3] == block - 1)
				{
                    i_DataIndexVB = 5;
					j_ModeIndexVB = count;
				}
				else
				{
					fail++;
				}
			}
			else
			{
				count = (int) backedup;
				i_DataIndexVB = 0;
				j_ModeIndexVB = 0;
				fail = 0;
				if (retbuffer[3] == block - 1)
				{
					i_DataIndexVB = 5;
					j_ModeIndexVB = count;
				}
				else
				{
					fail++;
					block = block - 1;
				}
			}
			
			if (fail == 0)
			{
				
				InitializeLoop(ref backedup, ref block);
				
				ConcatenateBackupData(ref block, ref data_str_CompressedData);
				
				//decompress once all readings have been received
				if (percent >= 100)
				{
					DecompressData(ref data_str_CompressedData);
					
					int i;
					// Decoded samples occupy buffer[row..59999], and readout walks down from
					// m_BackupReadings - 1 above row; e.g. row 59900 and 100 readings read
					// buffer[59999] down to buffer[59900].
					i = (int) mobjOWLLogger.m_BackupReadings + row - 1;
                    
					backedup = (int) mobjOWLLogger.m_BackupReadings;
					int d;
					for (d = 0; d < backedup; d++)
					{
						// A negative value ends the copy early, leaving later retdata entries
						// unchanged while the returned count is still m_BackupReadings.
						if (buffer[i] < 0)
						{
							break;
						}
						retdata[d] = (ushort) buffer[i];
						i--;
					}
				}
			}
			
			return backedup;
		}

		/// <summary>
		/// Scans payload bytes retbuffer[4] through retbuffer[retlen - 2] and adds the readings
		/// each one encodes to j_ModeIndexVB. Bytes above 248 only switch mode, and modes 249 and
		/// 254 add nothing. Finally sets percent against owlReadings.
		/// </summary>
		private void InitializeLoop(ref long backedup, ref int block)
		{
			backbuffer = new char[retbuffer.Length - 3];
			Array.Copy(retbuffer, 3, backbuffer, 0, retbuffer.Length - 3);
			
			while (retlen >= i_DataIndexVB + 1)
			{
				
				dataByte = retbuffer[(i_DataIndexVB - 1)];
				
				if (dataByte > 248)
				{
					
					mode = dataByte;
					
				}
				else
				{
					
					switch (mode)
					{
						
						case 255: 
							j_ModeIndexVB++;
							break;
						
						
						case 251: 
						case 252: 
						case 253: 
							// Bytes above 127 are runs of ((b & 31) + 2) groups of 7; e.g. 133
							// gives (5 + 2) * 7 = 49 readings, while any other byte holds 7
							// one-bit readings.
							if (dataByte > 127)
							{
								j_ModeIndexVB += 7 * ((dataByte & 31) + 2);
							}
							else
							{
								j_ModeIndexVB += 7;
							}
							break;
						
						
						
						case 250: 
							// Four 2-bit steps per byte.
							j_ModeIndexVB += 4;
							break;
					}
					
				}
				i_DataIndexVB++;
			}
			
			backedup = j_ModeIndexVB;
			
            percent = (int)(((float)backedup / (float)mobjOWLLogger.owlReadings) * 100);
		}

		/// <summary>
		/// Appends the same range InitializeLoop counted, retbuffer[4] to retbuffer[Length - 2],
		/// with each character cut to a byte; block 1 is prefixed with the owlMode byte. Does
		/// nothing unless the block holds more than four characters.
		/// </summary>
		private void ConcatenateBackupData(ref int block, ref string data_str_CompressedData)
		{
			int a;
			
			if (retlen > 4 && fail == 0 && backbuffer.Length > 1)
			{
				
				backbuffer = new char[retbuffer.Length - 4];
				Array.Copy(retbuffer, 3, backbuffer, 0, retbuffer.Length - 4);
				
				if (block == 1)
				{
					data_str_CompressedData += (char) ((byte) mobjOWLLogger.owlMode);
				}
				
				for (a = 1; a < backbuffer.Length; a++)
				{
					data_str_CompressedData += (char) ((byte) backbuffer[a]);
				}
				
				fail = 0;
				
				// With all readings counted, primes the decoder to start past the string's last
				// character with no mode found yet, baseByte at -1 and row at the top of buffer.
				if (percent >= 100)
				{
					lastByte = 0;
					Flip = 0;
					baseByte = -1;
					i_DataIndexVB = data_str_CompressedData.Length + 1;
					j_ModeIndexVB = i_DataIndexVB;
					row = 60000; // build the buffer backwards by using the row counter
				}
			}
		}

		/// <summary>
		/// Each outer pass finds the previous data byte, looks up the mode byte governing it when
		/// needed, then decodes bytes backwards until it reaches that mode byte. Each reading goes
		/// to buffer[row - 1] and row drops by one.
		/// </summary>
		private void DecompressData(ref string data_str_CompressedData)
		{
			int b; //used a lot in loops - not related to any text here
			int c; //used a lot in loops - not related to any text here
			int d; //used a lot in loops - not related to any text here
			int e; //used a lot in loops - not related to any text here
			int f; //used a lot in loops - not related to any text here
			int g; //used a lot in loops - not related to any text here
			int h; //used a lot in loops - not related to any text here
			int p; //used a lot in loops - not related to any text here
			int q; //used a lot in loops - not related to any text here
			
			while (i_DataIndexVB > 0)
			{
				ResetDataIndex(ref data_str_CompressedData);
				
				if (i_DataIndexVB > 0)
				{
					// A new mode is looked up only when the data index has moved before the
					// current mode byte.
					if (i_DataIndexVB < j_ModeIndexVB)
					{
						j_ModeIndexVB = i_DataIndexVB;
						ResetModeIndex(ref data_str_CompressedData);
					}
					
					do 
					{
						
						if (i_DataIndexVB > 0 && i_DataIndexVB <= data_str_CompressedData.Length)
						{
							dataByte = ((byte) data_str_CompressedData[(i_DataIndexVB - 1)]);
						}
						else
						{
							dataByte = 0;
						}
						
						switch (mode)
						{
							
							// Stores one raw reading per byte. Flip is set when the value is one
							// above the previous value, kept when the two are equal, and cleared
							// otherwise.
							case 255: 
								
								if (row > 0 && row <= buffer.Length)
								{
									buffer[row - 1] = dataByte;
								}
								row--;
								
								if (dataByte == (baseByte + 1))
								{
									Flip = 1;
									//check for flipping
								}
								else if (!(dataByte == baseByte) & !(dataByte == baseByte + 1))
								{
									Flip = 0;
								}
								
								baseByte = dataByte;
								break;
							
							
							case 253: 
								
								// A pending flip means baseByte holds the upper level, so drop to
								// the lower one, not below 0.
								if (Flip > 0)
								{
									baseByte--;
									if (baseByte < 0)
									{
										baseByte = 0;
									}
									//clear flip bit
									Flip = 0;
								}
								
								// Values 192..255 are runs at baseByte + 1 and 128..191 are runs
								// at baseByte; lower values give 7 bits, high bit first, where a
								// set bit means baseByte + 1. dataByte becomes 127 or 0 so its low
								// bit tells ResetModeIndex, through lastByte, which level the
								// final reading had.
								if (dataByte > 191)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 127;
									
									for (b = 0; b < cc; b++)
									{
										for (c = 0; c < 7; c++)
										{
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte + 1;
											}
											row--;
										}
									}
								}
								else if (dataByte > 127)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 0;
									
									for (d = 0; d < cc; d++)
									{
										for (e = 0; e < 7; e++)
										{
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte;
											}
											row--;
										}
									}
								}
								else
								{
									
									for (f = 6; f >= 0; f--)
									{
										if (row > 0 && row <= buffer.Length)
										{
											if ((dataByte & NumBits[f]) > 0)
											{
												
												buffer[row - 1] = baseByte + 1;
												
											}
											else
											{
												buffer[row - 1] = baseByte;
											}
										}
										row--;
									}
								}
								break;
							
							
							// Works like 253, but each set bit, and each reading of a 192+ run,
							// adds one to baseByte before it is written.
							case 252: 
								
								Flip = 0;
								
								if (dataByte > 191)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 127;
									for (f = 0; f < cc; f++)
									{
										for (g = 0; g < 7; g++)
										{
											baseByte += 1;
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte;
											}
											row--;
										}
									}
								}
								else if (dataByte > 127)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 0;
									for (g = 0; g < cc; g++)
									{
										for (h = 0; h < 7; h++)
										{
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte;
											}
											row--;
										}
									}
								}
								else
								{
									
									for (h = 6; h >= 0; h--)
									{
										
										if ((dataByte & NumBits[h]) > 0)
										{
											baseByte += 1;
										}
										if (row > 0 && row <= buffer.Length)
										{
											buffer[row - 1] = baseByte;
										}
										row--;
									}
								}
								break;
							
							
							// Mirror of 252: set bits and 192+ runs subtract one from baseByte.
							case 251: 
							{
								Flip = 0;
								
								if (dataByte > 191)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 127;
									for (f = 0; f < cc; f++)
									{
										for (g = 0; g < 7; g++)
										{
											baseByte -= 1;
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte;
											}
											row--;
										}
									}
								}
								else if (dataByte > 127)
								{
									cc = (((byte) dataByte) & 31) + 2;
									dataByte = 0;
									
									for (g = 0; g < cc; g++)
									{
										for (h = 0; h < 7; h++)
										{
											if (row > 0 && row <= buffer.Length)
											{
												buffer[row - 1] = baseByte;
											}
											row--;
										}
									}
								}
								else
								{
									for (h = 6; h >= 0; h--)
									{
										if ((dataByte & NumBits[h]) > 0)
										{
											baseByte -= 1;
										}
										if (row > 0 && row <= buffer.Length)
										{
											buffer[row - 1] = baseByte;
										}
										row--;
									}
								}
								break;
							}
							
							
							// Reads four 2-bit fields, high first, each adding field - 1 to
							// baseByte; e.g. 147 = 10 01 00 11 gives +1, 0, -1, +2. Flip is set on
							// +1, cleared on -1 or +2 and kept on 0.
							case 250:
								for (p = 3; p >= 0; p--)
								{
									// q is 64, 16, 4 and then 1, so the mask 3 * q picks fields
									// from the top bits down.
									q = (int) NumBits[p + p];
									Shift = ((((byte) dataByte) & (3 * q)) / q);
									baseByte += -1 + Shift;
									if ((Shift - 1) == 1)
									{
										Flip = 1;
									}
									else if (((Shift - 1) != 1) && ((Shift - 1) != 0))
									{
										Flip = 0;
									}
									if (row > 0 && row <= buffer.Length)
									{
										buffer[row - 1] = baseByte;
									}
									row--;
								}
								break;
						}
						
						i_DataIndexVB--;
						
					}
					while ((i_DataIndexVB != j_ModeIndexVB));
				}
			}
		}


        /// <summary>
        /// Once the index drops below 1 it returns with dataByte and lastByte unchanged. Otherwise
        /// it moves the previous dataByte into lastByte, where ResetModeIndex checks it.
        /// </summary>
        private void ResetDataIndex(ref string data_str_CompressedData)
        {
            //Steps the data index back to the previous byte that is not a mode byte

            int data = 0;

            do
            {
                i_DataIndexVB--; //decrement data index

                if (i_DataIndexVB < 1)
                {
                    return;
                }

                data = 0;

                if (i_DataIndexVB > 0 && i_DataIndexVB <= data_str_CompressedData.Length) //set bounds so we cant go outside the buffer
                {
                    data = (byte)data_str_CompressedData[i_DataIndexVB - 1];
                }

            } while (data >= 249); //values above 248 are mode bytes

            lastByte = dataByte;
            dataByte = data;

        }

		/// <summary>
		/// Walks j_ModeIndexVB back to the nearest byte above 248 and makes it the mode; if none is
		/// left, the mode becomes 255. Leaving a 253 segment whose last decoded byte has its low
		/// bit set raises baseByte by one, because that reading was at the upper level.
		/// </summary>
		private void ResetModeIndex(ref string data_str_CompressedData)
		{
			
			//This function is Mode Index Reset
			int a;
			
			do 
			{
				
				j_ModeIndexVB--;
				if (j_ModeIndexVB < 1)
				{
					mode = 255;
					return;
				}
				
				
				a = 0;
				
				if (j_ModeIndexVB > 0 && j_ModeIndexVB <= data_str_CompressedData.Length)
				{
					a = ((byte) data_str_CompressedData[j_ModeIndexVB - 1]);
				}
				
				
			}
			while (!(a > 248));
			
			if (mode == 253)
			{
				if ((((byte) lastByte) & 1) > 0)
				{
					baseByte += 1;
				}
			}
			
			mode = a;
			
		}
		
		/// <summary>
		/// Sums the first length characters modulo 256 and returns 255 minus that sum; e.g. 10 and
		/// 250 sum to 4 and give 251, and adding the result back to the sum gives 255.
		/// </summary>
		public int CheckCheckSum(char[] buffer, int length)
		{
			int i;
			int retval = 0;
			
			for (i = 0; i < length; i++)
			{
				
				retval = (retval + (int) buffer[i]) & 255;
				
			}
			
			return 255 - retval;
		}
	}
}
