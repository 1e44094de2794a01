// A coin flies to the ball and disappears just as a star does.
public class CoinController : StarAtracter {
}
