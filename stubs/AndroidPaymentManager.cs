// Stand-in for the Android in-app billing plugin: no store is reached, so nothing is ever bought or granted.
public static class AndroidPaymentManager {
	public static void init() { }
}
