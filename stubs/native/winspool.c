/* Stand-in for winspool.drv's DeviceCapabilitiesA (printer bins and media types that
 * AdvPrinterBrowser reads). Mapped with a Mono dllmap in the extension snap-in's .dll.config. */
