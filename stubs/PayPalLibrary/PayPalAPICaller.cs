// Stand-in for the PayPal payment library's API caller: no payment service is reached here,
// so every call answers unpaid (no checkout, no shipping details, no confirmed payment).
namespace PayPalLibrary {
	public class PayPalAPICaller {
		public string ReturnMessage = string.Empty;
		public bool Sandbox;
		public string Address = string.Empty;

		public void SetCredentials(string user, string password, string signature) {
		}

		public bool ExpressCheckout(string returnURL, string cancelURL, string description, string amount, string currency, bool noShipping) {
			return false;
		}

		public bool GetShippingDetails() {
			return false;
		}

		public bool ConfirmPayment(string amount, string currency) {
			return false;
		}
	}
}
