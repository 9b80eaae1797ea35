public class HostTmp { public static void Main(){} }
