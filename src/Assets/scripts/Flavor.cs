// The flavours of ingredients and desserts
public enum Flavor
{
    Sweet,
    Sour,
    Bitter,
    Salty,
    Spicy
}
