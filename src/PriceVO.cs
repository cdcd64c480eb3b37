/*
 * Pairs a SysPriceVo record with a price value, which defaults to zero.
 */
using com.game.data;

public class PriceVO
{
    public uint price;
    public SysPriceVo vo;

    public PriceVO(SysPriceVo vo, uint price = 0)
    {
        this.vo = vo;
        this.price = price;
    }
}
