/*
 * Kinds of bottom bar button, numbered 0 to 8.
 */
namespace garteNex.Enums
{
    public enum BottomButtonType
    {
        reset = 0,
        back = 1,
        connect = 2,
        send = 3,
        expand = 4,
        delete = 5,
        unlink = 6,
        qcreate = 7,
        impexp = 8
    }
}
