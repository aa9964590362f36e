// Stand-in for the Android Play services type that Result.cs names: bare, since nothing calls it.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
}
