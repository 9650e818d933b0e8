/*
 * Reads temperature and humidity from a sensor on a serial COM port. The constructor opens the
 * port at once, and the DataReceived handler keeps only the latest received line in RxString.
 * GetSensorValues and CheckUSBSensor poll that line and parse it. These methods close the port
 * once they have their result, and nothing reopens it, so the instance cannot read again
 * afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;

namespace ServerInspector {
    public class USBSensor {
        private SerialPort port;
        /// <summary>
        /// Written by the port's event thread and read by the polling methods. It holds the last
        /// complete line and is overwritten by each new one.
        /// </summary>
        private string RxString;

        //Constructor talk to the com-sensor that has the given COM-port
        public USBSensor(string COMPort) {
            port = new SerialPort(COMPort, 9600, Parity.None, 8, System.IO.Ports.StopBits.One);
            port.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
            port.Encoding = Encoding.Default;
            // ReadLine stops at a carriage return, and WriteLine ends each command with one.
            port.NewLine = "\r";
            port.Open();
            
        }

        //Event when data is received from the sensor
        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e) {
            if (port.IsOpen) {
				try{
				    // Any exception from ReadLine is swallowed, leaving RxString with its previous
				    // line.
				    RxString = port.ReadLine();
				}catch(Exception){}
             }              
        }

        //Get the temperature and humidity as a decimal
        public void GetSensorValues(out decimal Temperature, out decimal Humidity) {

            // Both values stay at -100 when no line with both words arrives or parsing fails.
            Temperature=-100;
            Humidity=-100;
            // Convert.ToDecimal parses with the current culture, so the sensor's dot is swapped
            // for the local decimal separator.
            string nDecimalSeparator=System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            try {
                // The 500 ms wait happens on each pass while the port is open, giving up to
                // 20 × 500 ms = 10 s for a line to arrive.
                for (int i = 0; i < 20 && port.IsOpen; i++) {
                    //need to wait, because sometimes the first value is not right
                    System.Threading.Thread.Sleep(500);
                    if (port.IsOpen && RxString != null) {
						
							
							if( RxString.ToLower().Contains("temperature") && RxString.ToLower().Contains("humidity")){
							
							char[] separator={' '};
							string[] value=RxString.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
							// Tokens are split on spaces, with temperature first and humidity
							// second. For example, "temperature=23.5ºC" becomes " 23.5" after the
							// replacements, then " 23,5" under a comma culture, which parses to
							// 23.5.
							Temperature= Convert.ToDecimal( value[0].Replace("=", " ").Replace("temperature","").Replace("ºC","").Replace(".",nDecimalSeparator) );
							Humidity=    Convert.ToDecimal( value[1].Replace("=", " ").Replace("humidity","").Replace("%","").Replace(".",nDecimalSeparator) );     
						
						
							
							if(port.IsOpen){
								port.Close();
							}
							break;
						}
					}
                }
            } catch (Exception e) {
                SICore.WriteDebugLog("GetSensorValues - ",e);
            }
        }

        //Initialise the USB-Sensor
        public bool InitUSBSensor() {
            // Stays true when the port was already closed and nothing was sent. Only an exception
            // while writing or closing makes it false.
            bool Successful = true;
            try {
                if(port.IsOpen){
                   port.WriteLine("init");
                  System.Threading.Thread.Sleep(3000);
                   port.WriteLine("save");
                  System.Threading.Thread.Sleep(1000);
                   port.Close();
                }
            } catch (Exception e) {
                SICore.WriteDebugLog("InitUSBSensor - ",e);
                Successful = false;
            }
            return Successful;
        }

        //Check if the USB-Sensor is connected
        public string CheckUSBSensor() {
            bool Connected = false;
            string RetString=string.Empty;
            string trennzeichenTemperature=string.Empty;
            string trennzeichenHumidity=string.Empty;
            
            // Polls up to 20 times at 500 ms intervals; unlike GetSensorValues, it does not check
            // IsOpen before reading RxString.
            for(int i=0;i<20;i++){
           	//need to wait, because sometimes the first value is not right
                System.Threading.Thread.Sleep(500);
                
                if (RxString != null && RxString.ToLower().Contains("temperature") && RxString.ToLower().Contains("humidity")) {
                    Connected = true;
                    
                    char[] separator={' '};
		    string[] value=RxString.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
		    // Units stay in the text here: "temperature=23.5ºC" becomes "temperature 23.5ºC" and
		    // then "Temperature: 23.5ºC".
		    trennzeichenTemperature= value[0].Replace("=", " ").Replace("temperature","Temperature:");
		    trennzeichenHumidity=    value[1].Replace("=", " ").Replace("humidity","Humidity:");     
	          
	          break;
                }
            }

                if (Connected) {
                  RetString=trennzeichenTemperature + Environment.NewLine + trennzeichenHumidity;
                } else {
                    // Returned when no line containing both words arrived during polling.
                    RetString="Error";
                }

                if(port.IsOpen){
                    port.Close();
                }
                              
            return RetString;
        }

    }
}
