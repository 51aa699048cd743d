/*
 * Defines a set of named shape kinds as an enum.
 */
namespace MojaPierwszaGraMonoGame
{
    enum TypKwadryki
    {
        /// <summary>
        /// Value zero, so an unset field of this type reads as Nieznany.
        /// </summary>
        Nieznany,
        ŚciętyStożek,
        Walec,
        Stożek,
        Dysk,
        Koło,
        Sfera
    }
}
