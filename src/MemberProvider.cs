namespace WelveTec.Envalidate
{
    public class MemberProvider
    {
    }
}
