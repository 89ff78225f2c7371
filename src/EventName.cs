/// <summary>
/// 日志每页需要完成的事件（setEventIsOk 的 key，见 putItem_op_xwj）。showXiongShou checks every
/// member of a page's enum; a page with no member counts as done.
/// </summary>
public enum EventName_1page
{
	p1_5_指纹,
	p1_7_血迹,
}

public enum EventName_2page
{
}

public enum EventName_3page
{
	p3_6_液体版,
}

public enum EventName_4page
{
	p4_5_血液,
	p4_6_指纹,
}

public enum EventName_5page
{
	p5_5_指纹,
}

public enum EventName_6page
{
	p6_4_血液,
}

public enum EventName_7page
{
}
