/// <summary>
/// Eight signed-byte values, each limited to -128..127. Casting a larger int wraps in an unchecked
/// context and throws OverflowException in a checked one.
/// </summary>
internal sealed class SByteRatings
{
    private sbyte ratingOne;

    private sbyte ratingTwo;

    private sbyte ratingThree;

    private sbyte ratingFour;

    private sbyte ratingFive;

    private sbyte ratingSix;

    private sbyte ratingSeven;

    private sbyte ratingEight;

    public SByteRatings()
    {
    }

    public sbyte GetRatingOne()
    {
        return this.ratingOne;
    }

    public void SetRatingOne(sbyte a)
    {
        this.ratingOne = a;
    }

    public sbyte GetRatingTwo()
    {
        return this.ratingTwo;
    }

    public void SetRatingTwo(sbyte a)
    {
        this.ratingTwo = a;
    }

    public sbyte GetRatingThree()
    {
        return this.ratingThree;
    }

    public void SetRatingThree(sbyte a)
    {
        this.ratingThree = a;
    }

    public sbyte GetRatingFour()
    {
        return this.ratingFour;
    }

    public void SetRatingFour(sbyte a)
    {
        this.ratingFour = a;
    }

    public sbyte GetRatingFive()
    {
        return this.ratingFive;
    }

    public void SetRatingFive(sbyte a)
    {
        this.ratingFive = a;
    }

    public sbyte GetRatingSix()
    {
        return this.ratingSix;
    }

    public void SetRatingSix(sbyte a)
    {
        this.ratingSix = a;
    }

    public sbyte GetRatingSeven()
    {
        return this.ratingSeven;
    }

    public void SetRatingSeven(sbyte a)
    {
        this.ratingSeven = a;
    }

    public sbyte GetRatingEight()
    {
        return this.ratingEight;
    }

    public void SetRatingEight(sbyte a)
    {
        this.ratingEight = a;
    }

    public sbyte Adaptability { get { return this.ratingOne; } }
    public sbyte Ambition { get { return this.ratingTwo; } }
    public sbyte Controversy { get { return this.ratingEight; } }
    public sbyte Loyalty { get { return this.ratingThree; } }
    public sbyte Pressure { get { return this.ratingFour; } }
    public sbyte Professional { get { return this.ratingFive; } }
    public sbyte Sportsmanship { get { return this.ratingSix; } }
    public sbyte Temperament { get { return this.ratingSeven; } }
}
