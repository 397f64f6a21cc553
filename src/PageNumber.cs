// Every page (scene) of the game. P001..P015 keep their numbers: the training menu casts its icon numbers to pages.
public enum PageNumber
{
    None = 0,
    P001 = 1, P002, P003, P004, P005, P006, P007, P008, P009, P010, P011, P012, P013, P014, P015,
    P021 = 21,
    P031 = 31,
    P101 = 101,
    P102 = 102,
    P201 = 201,
    P002_1 = 1002,
    P011_1 = 1011,
}
