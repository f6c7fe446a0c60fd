public enum sharingMethods
{
    General,
    Facebook,
    Email,
    Twitter,
    Whatsapp,
    Puzzle
}
