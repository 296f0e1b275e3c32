using System;





using System.Windows.Forms;



namespace ACR.SRLogger {
	public partial class SRSetupGUI : System.Windows.Forms.UserControl {

		//*******************************************************

		// REFERENCES

		//*******************************************************


		//*******************************************************

		// PRIVATE & PROTECTED METHODS

		//*******************************************************

		private void setInterval(long lngInterval) {

			int intTemp;

			int intReturn;

			// Holds the signed rounding remainder (longPeriod + half) % interval - half. For
			// example, a period of 100 and an interval of 7 give (100 + 3) % 7 - 3 = 2, since 100
			// = 14 * 7 + 2.
			long longDiv;

			int intDiv;

			// Starts at zero because the check against 255 after the search reads whatever value
			// the loop last stored here.
			double dblDiv = 0;



			// Set initial values

			bool blnDone = false;

			// Whole increments only; any part of lngInterval below one Increment is dropped, and a
			// zero Increment throws.
			long longPeriod = lngInterval / m_objSmartReader.Increment;

			// Pre-20K loggers store just one count, so no interval and period search is done for
			// them.
			if (m_objSmartReader.IsLoggerPre20K()) {

				// The count is capped at 255, so any longer request is shortened rather than
				// rejected.
				if (longPeriod > 255) {

					longPeriod = 255;

				}

				// Set interval based on scroll bar

				m_objSmartReader.Interval = longPeriod;

			}
            else {


                // Initialize best remainder variable

                int intBestRemain = 32767;



                // Loop through all intervals; so as to find minimum that produces no remainder

                for (int intInterval = m_objSmartReader.MAXINTERVAL; intInterval >= 1; intInterval--) {



                    // Get half of current interval

                    dblDiv = Math.Floor((double)intInterval / 2);



                    // Set to integer type

                    intDiv = Convert.ToInt32(dblDiv);



                    // Calculate remainder with preset intDiv for rounding

                    longDiv = (longPeriod + intDiv) % intInterval - intDiv;



                    // Set return value to integer

                    intReturn = Convert.ToInt32(longDiv);



                    // if current remainder is best, continue

                    if (intReturn < intBestRemain) {



                        // Set result to double

                        dblDiv = Math.Floor((double)longPeriod / (double)intInterval);



                        // Set period based on measured ticks

                        m_objSmartReader.Period = Convert.ToInt32(dblDiv);



                        // Set interval based on best interval

                        m_objSmartReader.Interval = intInterval;



                        // If remainder is zero, end loop

                        if ((longDiv == 0) && (dblDiv > 1))
                            break;



                    }

                }



                // If calculated period is too large that the datalogger cannot handle it,

                if (dblDiv > 255) {



                    // Use larger interval which is likely load on demand

                    m_objSmartReader.Interval = (int)(lngInterval / 86400L);



                    // Convert to small integer

                    intTemp = (int)m_objSmartReader.Interval;



                    // If value is zero,

                    if (intTemp == 0) {



                        // Set value to one

                        intTemp = 1;



                        // Update interval

                        m_objSmartReader.Interval = 1;



                    }



                    // Set period based on interval

                    m_objSmartReader.Period = (int)(lngInterval / (intTemp * 4));





                }

            }

        }

    }

}
