/*
 * Rune identifiers numbered implicitly from None at 0, so Fehu is 1 and Othala is 23; reordering
 * changes every stored value.
 */
namespace ObmeRix
{
    public enum RuneNames
    {
        None = 0,
        Fehu,
        Uruz,
        Thurisaz,
        Ansuz,
        Raido,
        Kauna,
        Gebo,
        Wunjo,
        Haglaz,
        Naudiz,
        Isaz,
        Jeran,
        Iwaz,
        Pertho,
        Algiz,
        Sowilo,
        Tiwaz,
        Berkanan,
        Ehwaz,
        Mannaz,
        Laukaz,
        Ingwaz,
        Othala,
    }
}
