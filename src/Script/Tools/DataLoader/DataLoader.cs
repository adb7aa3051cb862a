/// <summary>
/// Declares Load and Clear for concrete loaders. It also offers static helpers that add a fixed
/// constant to an int or float and subtract it back: 5 encodes to 2017 and decodes to 5.
/// </summary>
public abstract class DataLoader : UnityEngine.MonoBehaviour
{
    const int encryptCode = 2012;

	public abstract void Load();
    public abstract void Clear();

    public static int Encrypt(int data)
    {
        data += encryptCode;
        return data;
    }

    public static float Encrypt(float data)
    {
        data += encryptCode;
        return data;
    }

    public static int Decrypt(int data)
    {
        data -= encryptCode;
        return data;
    }

    public static float Decrypt(float data)
    {
        data -= encryptCode;
        return data;
    }
}
