using System;
using System.Net;

namespace DraviRa
{
	// WebClient, dessen Timeout (Millisekunden) für jede Anfrage gilt
	class WebClientEx : WebClient
	{
		public int Timeout { get; set; }

		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			request.Timeout = this.Timeout;
			return(request);
		}
	}
}
